using System;
using System.Threading.Tasks;
using Android.OS;
using Android.Views;
using Android.Widget;
using Cirrious.MvvmCross.Binding.Droid.BindingContext;
using Cirrious.MvvmCross.Droid.Fragging.Fragments;
using VelmeRex.Core.Infrastructure;
using VelmeRex.Core.ViewModels.Dashboard.Widgets;
using Android.Views.Animations;

namespace VelmeRex.Android.Views.Fragments.Widgets
{
    /// <summary>
    /// Dashboard tile for the next match; its content stays hidden until a delayed fade-in on first
    /// start.
    /// </summary>
    public class NextMatchWidgetFragment : MvxFragment
    {
        public NextMatchWidgetFragment()
        {
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

			var view = this.BindingInflate(Resource.Layout.NextMatchWidgetFragment, null);

			// Any sport other than soccer gets the rugby artwork.
			if (Configuration.SportType == SportType.Football)
			{
				view.FindViewById<ImageView> (Resource.Id.NextMatchWidget_Image).SetImageResource (Resource.Drawable.widget_next_match_soccer);
			}
			else
			{
				view.FindViewById<ImageView> (Resource.Id.NextMatchWidget_Image).SetImageResource (Resource.Drawable.widget_next_match_rugby);
			}

			if (Session.Instance.IsTablet)
			{
				// On tablets the tile takes half the row by weight 0.5, so it sits beside another
				// tile of the same weight.
				LinearLayout.LayoutParams parameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent, 0.5f);
				view.LayoutParameters = parameters;
			}

			view.FindViewById<Button> (Resource.Id.NextMatchWidget_Button).Click += (sender, args) => 
			{
                // With no match scheduled the same button leads to adding a match instead of
                // opening one.
                if (((NextMatchWidgetViewModel)ViewModel).NoMatch)
                    ((NextMatchWidgetViewModel)ViewModel).GoToAddMatch();
                else
					((NextMatchWidgetViewModel)ViewModel).GoToNextMatch ();
			};

            // Hidden here so the first FadeIn can reveal it; without this the content would show
            // at once and then blink during the animation.
            view.FindViewById<LinearLayout>(Resource.Id.NextMatchWidget_MainLayout).Visibility = ViewStates.Gone;

			return view;
        }

        private bool fadedIn = false;

		public override void OnStart()
		{
			base.OnStart();

			// Only the first start fades in; later starts keep the layout as it is.
			if(!fadedIn)
				FadeIn();
		}

        /// <summary>
        /// Async void returns to OnStart at once; the fade runs a second later on the UI thread.
        /// </summary>
        private async void FadeIn()
		{
            await Task.Delay(1000);
            // View is read after the delay; a view destroyed meanwhile is not faded in.
            if (View == null)
                return;
            var animation = new AlphaAnimation(0.00f, 1.00f);
            animation.Duration = 1000;
            View.FindViewById<LinearLayout>(Resource.Id.NextMatchWidget_MainLayout).StartAnimation(animation);
            View.FindViewById<LinearLayout>(Resource.Id.NextMatchWidget_MainLayout).Visibility = ViewStates.Visible;
            // Set only after the animation starts, so a second OnStart inside the delay starts
            // another fade.
            fadedIn = true;
		}

		public override void OnPause()
		{
			//Supposed to only be called when the view will not be shown for some time, but other methods
			//like OnStop are not reliable. (They are called too late when pausing and restarting the app)
			base.OnPause();

			((NextMatchWidgetViewModel)ViewModel).CancelCountDown();
		}

        /// <summary>
        /// Binds the tile again to its widget after a reload, so it shows the new data.
        /// </summary>
        public void ReloadList(NextMatchWidgetViewModel viewModel)
        {
            ViewModel = viewModel;
        }
    }
}
