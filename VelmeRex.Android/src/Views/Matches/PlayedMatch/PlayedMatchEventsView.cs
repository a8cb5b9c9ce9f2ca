/*
 * Activity bound to a PlayedMatchEventsViewModel. It sets its layout once and reloads the view
 * model's data on every start; the direct cast throws if another view model type is bound.
 */
using Android.App;
using Android.OS;
using Cirrious.MvvmCross.Droid.Views;
using VelmeRex.Core.Messages;
using VelmeRex.Core.ViewModels.Matches.PlayedMatch;

namespace VelmeRex.Android.Views.Matches.PlayedMatch
{
    [Activity]
	public class PlayedMatchEventsView : MvxActivity
    {
        public PlayedMatchEventsView()
        { }

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			SetContentView(Resource.Layout.PlayedMatchEventsView);
		}

		protected override void OnStart()
		{
			base.OnStart();
			((PlayedMatchEventsViewModel)ViewModel).LoadData();
		}
	}
}
