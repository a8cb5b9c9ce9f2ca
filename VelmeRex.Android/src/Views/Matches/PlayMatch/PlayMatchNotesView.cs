/*
 * Shows a match's notes screen and lets the user add a note. A tablet layout is chosen when the
 * session says tablet, and the phone layout otherwise. Data loads each time the activity starts,
 * and back presses go out as a message.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using Cirrious.MvvmCross.Droid.Views;
using Cirrious.MvvmCross.Plugins.Messenger;
using VelmeRex.Android.Messages;
using VelmeRex.Core.Infrastructure;
using VelmeRex.Core.ViewModels.Matches.PlayMatch.Match;
using Cirrious.CrossCore;
using Android.Content.PM;

namespace VelmeRex.Android.Views.Matches.PlayMatch
{
    [Activity]
    public class PlayMatchNotesView : MvxActivity
    {
        public PlayMatchNotesView()
        { }

        protected PlayMatchNotesViewModel PlayMatchNotesViewModel
        {
            get { return this.ViewModel as PlayMatchNotesViewModel; }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // Both layouts must contain the addNoteButton and newNoteText views, since they are
            // looked up without checking.
            if (Session.Instance.IsTablet)
            {
                SetContentView(Resource.Layout.PlayMatchNotesViewTablet);
            }
            else
            {
                SetContentView(Resource.Layout.PlayMatchNotesView);
            }


            var addButton = (Button)FindViewById(Resource.Id.addNoteButton);
            addButton.Click += (sender, args) =>
            {
                var noteText = FindViewById<EditText>(Resource.Id.newNoteText).Text;
                // Trimming first makes a whitespace-only entry empty, so it is skipped. The field
                // is cleared afterwards either way.
                noteText = noteText.Trim();

                if (!string.IsNullOrEmpty(noteText))
                {
                    PlayMatchNotesViewModel.AddNote(noteText);
                }

                FindViewById<EditText>(Resource.Id.newNoteText).Text = string.Empty;
            };
        }

        /// <summary>
        /// Runs on every start, including a return from another screen, so the notes are loaded
        /// again each time.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();
            PlayMatchNotesViewModel.LoadData();
        }

        /// <summary>
        /// Publishes the back press as a message and does not call the base method, so the activity
        /// does not finish itself here.
        /// </summary>
        public override void OnBackPressed()
        {
            var messenger = Mvx.Resolve<IMvxMessenger>();
            messenger.Publish(new AndroidBackClickedMessage(string.Empty));
        }
    }
}
