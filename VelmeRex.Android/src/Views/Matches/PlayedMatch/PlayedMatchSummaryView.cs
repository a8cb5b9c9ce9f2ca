/*
 * Activity for a played match's summary, with data reloaded on every start. Its floating action
 * button first records an email action in the view model, then opens a send intent whose subject
 * and HTML body come from the view model.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Cirrious.MvvmCross.Droid.Views;
using VelmeRex.Core.ViewModels.Matches.PlayedMatch;
using Android.Text;
using com.refractored.fab;

namespace VelmeRex.Android.Views.Matches.PlayedMatch
{
	[Activity]
    public class PlayedMatchSummaryView : MvxActivity
	{
		public PlayedMatchSummaryView()
		{ }

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
            SetContentView(Resource.Layout.PlayedMatchSummaryView);
            FindViewById<FloatingActionButton>(Resource.Id.fab).Click += (sender, args) =>
				{
					((PlayedMatchSummaryViewModel) ViewModel).TrackEmailMatch();
					// The email action is recorded before this block, so it counts even when
					// sending fails. Any exception here, such as no app handling the send action,
					// is swallowed and the tap has no visible effect.
					try
					{
						var emailIntent = new Intent(Intent.ActionSend);
						emailIntent.PutExtra(Intent.ExtraSubject, ((PlayedMatchSummaryViewModel)ViewModel).GetMailSubject());
						// The body is converted from HTML into styled text, so mail apps receive
						// formatting rather than raw tags.
						emailIntent.PutExtra(Intent.ExtraText, Html.FromHtml(((PlayedMatchSummaryViewModel)ViewModel).GetMailBody()));
						emailIntent.SetType("text/html");
						StartActivity(emailIntent);
					}
					catch (Exception)
					{
					}
				};
		}

		protected override void OnStart()
		{
			base.OnStart();
			((PlayedMatchSummaryViewModel) ViewModel).LoadData();
		}
	}
}
