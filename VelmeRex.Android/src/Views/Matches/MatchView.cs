/*
 * Edits a match's details (home or away, match type, opponent, date, time and duration) and then
 * saves it. A tap on each row goes to a handler that opens a picker, an action sheet or another
 * screen, and the chosen value is written into the MatchViewModel or its Match. OnStart refreshes
 * the radio buttons and type icon from the view model each time the activity becomes visible and
 * registers the view model for messages. OnDestroy unregisters it. Saving closes the screen only
 * when the view model reports success.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using Cirrious.CrossCore;
using Cirrious.CrossCore.Core;
using VelmeRex.Android.Utils;
using VelmeRex.Android.Views.Base;
using VelmeRex.Core.Infrastructure;
using VelmeRex.Core.Models;
using VelmeRex.Core.Services.TextService;
using VelmeRex.Core.ViewModels.Matches;
using Acr.UserDialogs;
using Android.Support.V7.Widget;
using Android.Views;
using Toolbar = Android.Support.V7.Widget.Toolbar;

namespace VelmeRex.Android.Views.Matches
{
    /// <summary>
    /// The activity handles screen size and orientation changes itself, so rotating keeps this
    /// instance and its view model instead of recreating them; the soft keyboard starts hidden.
    /// </summary>
    [Activity(ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation, WindowSoftInputMode = SoftInput.StateHidden)]
    public class MatchView : MvxActionBarActivity
    {
        public MatchView()
        {
        }

        /// <summary>
        /// The bound ViewModel cast with as, which gives null for any other view model type.
        /// </summary>
        protected MatchViewModel MatchViewModel
        {
            get { return ViewModel as MatchViewModel; }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.MatchView);

            var toolbar = FindViewById<Toolbar>(Resource.Id.MatchView_Toolbar);
            SetSupportActionBar(toolbar);

            FindViewById(Resource.Id.MatchView_MatchType_MainLayout).Click += TypeClick;
            FindViewById(Resource.Id.MatchView_Opponent_MainLayout).Click += OpponentClick;
            FindViewById(Resource.Id.MatchView_Date_MainLayout).Click += DateClick;
            FindViewById(Resource.Id.MatchView_Time_MainLayout).Click += TimeClick;
            FindViewById(Resource.Id.MatchView_Duration_MainLayout).Click += DurationClick;
            FindViewById<Button>(Resource.Id.MatchView_SaveButton).Click += SaveClick;

            if (Session.Instance.IsTablet)
            {
                FrameLayout.LayoutParams parameters = new FrameLayout.LayoutParams(FrameLayout.LayoutParams.MatchParent, FrameLayout.LayoutParams.MatchParent);
                // SetMargins takes pixels: 200 on the left and right narrows the form on tablets,
                // with no top or bottom margin.
                parameters.SetMargins(200, 0, 200, 0);
                FindViewById<LinearLayout>(Resource.Id.MatchView_MainLayout).LayoutParameters = parameters;
            }
        }

        protected override void OnStart()
        {
            base.OnStart();

            // Done in OnStart rather than OnCreate, so the handlers added on an earlier start are
            // removed first.
            FindViewById<RadioButton>(Resource.Id.MatchView_HomeRadio).Text = MatchViewModel.HomeMatchText;
            FindViewById<RadioButton>(Resource.Id.MatchView_AwayRadio).Text = MatchViewModel.AwayMatchText;
            FindViewById<RadioButton>(Resource.Id.MatchView_HomeRadio).CheckedChange -= HomeCheckChanged;
            FindViewById<RadioButton>(Resource.Id.MatchView_AwayRadio).CheckedChange -= AwayCheckChanged;
            // The handlers are attached before Checked is set below, so setting the initial radio
            // also fires them and writes the same value back to Match.HomeMatch.
            FindViewById<RadioButton>(Resource.Id.MatchView_HomeRadio).CheckedChange += HomeCheckChanged;
            FindViewById<RadioButton>(Resource.Id.MatchView_AwayRadio).CheckedChange += AwayCheckChanged;

            if(MatchViewModel.Match.HomeMatch)
                FindViewById<RadioButton>(Resource.Id.MatchView_HomeRadio).Checked = true;
            else
                FindViewById<RadioButton>(Resource.Id.MatchView_AwayRadio).Checked = true;

            SetTypeImage();

			MatchViewModel.RegisterForMessages();
        }

        private void SetTypeImage()
        {
            // Competition, Friendly and Cup each map to an icon; any other value leaves the icon
            // as it was.
            switch (MatchViewModel.MatchType)
            {
                case MatchType.Competition:
					FindViewById<ImageView>(Resource.Id.MatchView_MatchType_Icon).SetImageResource(Resource.Drawable.match_type_rosette);
                    break;
                case MatchType.Friendly:
					FindViewById<ImageView>(Resource.Id.MatchView_MatchType_Icon).SetImageResource(Resource.Drawable.match_type_balloon);
                    break;
                case MatchType.Cup:
					FindViewById<ImageView>(Resource.Id.MatchView_MatchType_Icon).SetImageResource(Resource.Drawable.match_type_trophy);
                    break;
            }
        }

		protected override void OnDestroy()
		{
			base.OnDestroy();

			MatchViewModel.UnregisterForMessages();
		}

        /// <summary>
        /// Home and Away write the same flag with opposite sense, so every event agrees: Home
        /// checked gives true, Away checked gives false, Away unchecked gives true.
        /// </summary>
        private void HomeCheckChanged(object sender, CompoundButton.CheckedChangeEventArgs args)
        {
            MatchViewModel.Match.HomeMatch = args.IsChecked;
        }

        private void AwayCheckChanged(object sender, CompoundButton.CheckedChangeEventArgs args)
        {
            MatchViewModel.Match.HomeMatch = !args.IsChecked;
        }

        private void OpponentClick(object sender, EventArgs e)
        {
            MatchViewModel.NavigateToOpponents();
        }

        private void DateClick(object sender, EventArgs e)
        {
            // Android's date picker counts months from 0 while DateTime counts from 1, hence Month
            // - 1: a match in March (Month 3) opens the picker on month index 2.
            var datePicker = new DatePickerDialog(this, DateSet, MatchViewModel.Match.Scheduled.Year, MatchViewModel.Match.Scheduled.Month - 1, MatchViewModel.Match.Scheduled.Day);
            datePicker.Show();
        }

        private void DateSet(object sender, DatePickerDialog.DateSetEventArgs args)
        {
            // The picked date reaches the view model as a DateTime, so the picker's zero-based
            // month plays no part here.
            MatchViewModel.UpdateDate(args.Date);
        }

        private void TypeClick(object sender, EventArgs e)
        {
            ITextService textService = Mvx.Resolve<ITextService>();

            // The sheet lists Competition and Friendly, plus Cup for football. Each option sets
            // the type on the view model and then redraws the icon, since the icon changes only
            // through SetTypeImage.
            ActionSheetConfig config = new ActionSheetConfig();
            config.Title = textService.GetLocalizedText("SelectMatchType");
            config.Options.Add(new ActionSheetOption(textService.GetLocalizedText("CompetitionMatch"), () =>
            {
                MatchViewModel.SetMatchType(MatchType.Competition);
                SetTypeImage();
            }));
            config.Options.Add(new ActionSheetOption(textService.GetLocalizedText("FriendlyMatch"), () =>
            {
                MatchViewModel.SetMatchType(MatchType.Friendly);
                SetTypeImage();
            }));

            // Cup matches are offered only for football.
            if (Configuration.SportType == SportType.Football)
            {
                config.Options.Add(new ActionSheetOption(textService.GetLocalizedText("CupMatch"), () =>
                {
                    MatchViewModel.SetMatchType(MatchType.Cup);
                    SetTypeImage();
                }));
            }

			// The Cancel entry is shown as the destructive button and is given no action here.
			config.SetDestructive(textService.GetLocalizedText("Cancel"));

			UserDialogs.Instance.ActionSheet(config);
		}

        private void TimeClick(object sender, EventArgs e)
        {
            // The final true opens the picker in 24-hour mode, starting from the match's scheduled
            // hour and minute.
            var timePicker = new TimePickerDialog(this, TimeSet, MatchViewModel.Match.Scheduled.Hour, MatchViewModel.Match.Scheduled.Minute, true);
            timePicker.Show();
        }

        private void TimeSet(object sender, TimePickerDialog.TimeSetEventArgs args)
        {
            MatchViewModel.UpdateTime(args.HourOfDay, args.Minute);
        }

        private void DurationClick(object sender, EventArgs e)
        {
            MatchViewModel.PresentOptionsDialog();
        }

        private void SaveClick(object sender, EventArgs e)
        {
            // When Save returns false the screen stays open, so the entered values remain for
            // correction.
            bool saved = MatchViewModel.Save();

            if (saved)
            {
                OnBackPressed();
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Every menu item, including the toolbar's up button, goes back, and returning true
            // marks the item as handled.
            switch (item.ItemId)
            {
                default:
                    OnBackPressed();
                    break;
            }

            return true;
        }
    }
}
