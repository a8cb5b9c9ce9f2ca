/*
 * Builds a statistics screen in one pass: OnCreate inflates the layout, makes its toolbar the
 * support action bar and hands the view model's detail plot model to the plot view, after which
 * any options item closes the screen.
 */
using VelmeRex.Android.Views.Base;
using VelmeRex.Core.Models;
using VelmeRex.Core.ViewModels.Statistics;
using Android.App;
using Android.OS;
using OxyPlot.Xamarin.Android;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Android.Content.PM;
using OxyPlot;
using VelmeRex.Android.Utils;

namespace VelmeRex.Android.Views.Statistics
{
    /// <summary>
    /// Shows the view model's detail plot full screen under a toolbar.
    /// </summary>
    [global::Android.App.Activity]
    public class CardStatisticsView : MvxActionBarActivity
    {

        protected new CardStatisticsViewModel CardStatisticsViewModel
        {
            // The cast yields null for a view model of any other type, and OnCreate would then
            // fail when it reads the plot model.
            get { return this.ViewModel as CardStatisticsViewModel; }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            this.SetContentView(Resource.Layout.CardStatisticsView);

            var toolbar = base.FindViewById<global::Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            // Registering the toolbar as the action bar is what sends its item taps to
            // OnOptionsItemSelected.
            SetSupportActionBar(toolbar);

            var plotView = base.FindViewById<PlotView>(Resource.Id.plotView);
            plotView.Model = this.CardStatisticsViewModel.DetailPlotModel;



        }

        /// <summary>
        /// Every menu item, the toolbar home arrow included, acts as back.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {

            var id = item.ItemId;
            switch (id)
            {
                default:
                    // Returning true marks the tap as handled.
                    OnBackPressed();
                    return true;
            }
        }

    }
}
