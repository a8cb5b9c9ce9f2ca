/*
 * Activity bound to a PlayedMatchNotesViewModel. It sets its layout once and reloads the notes
 * data on every start; the direct cast throws for any other view model type.
 */
using Android.App;
using Android.OS;
using Cirrious.MvvmCross.Droid.Views;
using VelmeRex.Core.ViewModels.Matches.PlayedMatch;

namespace VelmeRex.Android.Views.Matches.PlayedMatch
{
    [Activity]
    public class PlayedMatchNotesView : MvxActivity
    {
        public PlayedMatchNotesView()
        { }

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			SetContentView(Resource.Layout.PlayedMatchNotesView);
		}

		protected override void OnStart()
		{
			base.OnStart();
			((PlayedMatchNotesViewModel)ViewModel).LoadData();
		}
	}
}
