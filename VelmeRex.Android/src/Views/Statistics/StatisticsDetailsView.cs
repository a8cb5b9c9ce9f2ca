/*
 * Shows one statistics chart together with a match-type spinner. The layout is chosen once from
 * the view model's PlotModelType: a pie layout whose legend is built in code, or a bar layout with
 * a loading overlay. Each spinner selection sets the match-type filter, reloads the data, rebinds
 * the plot and rebuilds the pie legend. For non-pie charts it also pans and redraws the plot after
 * a short delay. OnStart rebinds and resizes the plot as well, so the chart is refreshed when the
 * user returns from another screen.
 */
using VelmeRex.Android.Utils;
using VelmeRex.Android.Views.Base;
using VelmeRex.Core.Infrastructure;
using VelmeRex.Core.Models;
using VelmeRex.Core.Models.Statistics;
using VelmeRex.Core.Resources;
using VelmeRex.Core.Resources.OxyColors;
using VelmeRex.Core.ViewModels.Statistics;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using OxyPlot;
using OxyPlot.Xamarin.Android;
using Android.Runtime;
using Cirrious.MvvmCross.Binding.Droid.Views;

namespace VelmeRex.Android.Views.Statistics
{
    [global::Android.App.Activity(ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class StatisticsDetailsView : MvxActionBarActivity, AdapterView.IOnItemSelectedListener
    {
        /// <summary>
        /// Holds every view this class added to the legend, a divider and a row for each statistic,
        /// so the next rebuild can remove them.
        /// </summary>
        private IList<LinearLayout> _legendItems = new List<LinearLayout>();

        protected new StatisticsDetailsViewModel StatisticsDetailsViewModel
        {
            get { return this.ViewModel as StatisticsDetailsViewModel; }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // Later lookups depend on this choice: the legend is used only with the pie layout,
            // and the loading overlay only with the bar layout.
            if (this.StatisticsDetailsViewModel.PlotModelType != PlotModelType.PieChart)
            {
                this.SetContentView(Resource.Layout.StatisticsDetailsView_Bar);
            }
            else
            {
                this.SetContentView(Resource.Layout.StatisticsDetailsView_Pie);
            }

            var toolbar = base.FindViewById<global::Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);

            var matchTypeSpinner = base.FindViewById<Cirrious.MvvmCross.Binding.Droid.Views.MvxSpinner>(Resource.Id.spinner);
            // An Android spinner normally reports its initial selection after layout, so
            // OnItemSelected also runs once for the first entry.
            matchTypeSpinner.OnItemSelectedListener = this;

            renderDetails();
        }

        private void renderDetails()
        {
            // Bar charts have no legend, so nothing is built.
            if (this.StatisticsDetailsViewModel.PlotModelType != PlotModelType.PieChart)
            {
                return;
            }
            var legend = base.FindViewById<LinearLayout>(Resource.Id.legend);
            // Only the views from the previous build are removed; anything the layout itself
            // places inside the legend stays.
            foreach (var l in this._legendItems)
            {
                legend.RemoveView(l);
            }
            int index = 0;
            this._legendItems = new List<LinearLayout>();
            foreach (var detailStatistic in this.StatisticsDetailsViewModel.DetailStatistics)
            {
                //add divider
                LinearLayout divider = new LinearLayout(this);
                divider.SetBackgroundResource(Resource.Color.iceGray);

                LinearLayout.LayoutParams dividerLayoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, CustomAndroidUtils.PxFromDp(this,1));
                divider.LayoutParameters = dividerLayoutParams;

                //add legend
                LinearLayout ly = new LinearLayout(this);
                ly.Orientation = Orientation.Horizontal;
                LinearLayout.LayoutParams lyLayoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
                ly.LayoutParameters = lyLayoutParams;

                //legend color, need to add before label
                ImageView v = new ImageView(this);
                // Colours cycle through the palette. With 5 colours, for example, the seventh
                // statistic (index 6) gets colour 6 % 5 = 1, the same as the second. Alpha is not
                // used, so the square is always opaque.
                var oxyColor = SiOxyColors.SiColors[index % SiOxyColors.SiColors.Count];
                v.SetBackgroundColor(global::Android.Graphics.Color.Rgb(oxyColor.R, oxyColor.G, oxyColor.B));
                index++;
                LinearLayout.LayoutParams vLayoutParams = new LinearLayout.LayoutParams(CustomAndroidUtils.PxFromDp(this, 46), CustomAndroidUtils.PxFromDp(this, 46));
                var marginSize = CustomAndroidUtils.PxFromDp(this, 10);
                vLayoutParams.SetMargins(marginSize, marginSize, marginSize, marginSize);
                v.LayoutParameters = vLayoutParams;

                //label plus count
                LinearLayout.LayoutParams tvLayoutParams = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.WrapContent);
                tvLayoutParams.Weight = 0.5f;
                tvLayoutParams.SetMargins(marginSize, marginSize, marginSize * 4, marginSize);
                tvLayoutParams.Gravity = GravityFlags.CenterVertical;

                ly.AddView(v);
                ly.AddView(new TextView(this)
                {
                    Text = detailStatistic.Label
                }, tvLayoutParams);
                // The count is right-aligned within its half of the row.
                ly.AddView(new TextView(this)
                {
                    Text = detailStatistic.Count.ToString(),
                    Gravity = GravityFlags.Right
                }, tvLayoutParams);
                
                this._legendItems.Add(divider);
                this._legendItems.Add(ly);
                legend.AddView(divider);
                legend.AddView(ly);
            }
        }

        /// <summary>
        /// There is only a default branch, so every item the action bar reports leads back.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {

            var id = item.ItemId;
            switch (id)
            {

                default:
                    OnBackPressed();
                    return true;
            }

        }

        public void OnItemSelected(AdapterView parent, View view, int position, long id)
        {
            
                // Positions 0 to 3 match the spinner entries, and position 0 sets a null match
                // type, which means no filter. Any other position skips the reload, but the plot
                // is still rebound and redrawn.
                switch (position)
                {
                //all seasons
                case 0:
                    this.StatisticsDetailsViewModel.MatchType = null;
                    this.StatisticsDetailsViewModel.LoadData();
                    break;

                //competition
                case 1:
                    this.StatisticsDetailsViewModel.MatchType = VelmeRex.Core.Models.MatchType.Competition;
                    this.StatisticsDetailsViewModel.LoadData();
                    break;

                //friendly
                case 2:
                    this.StatisticsDetailsViewModel.MatchType = VelmeRex.Core.Models.MatchType.Friendly;
                    this.StatisticsDetailsViewModel.LoadData();
                    break;

                //cup
                case 3:
                    this.StatisticsDetailsViewModel.MatchType = VelmeRex.Core.Models.MatchType.Cup;
                    this.StatisticsDetailsViewModel.LoadData();
                    break;
                }

            // The model is read again after the reload, and InvalidatePlot(true) makes the plot
            // update from its data before the legend and the resize follow.
            var plotView = base.FindViewById<PlotView>(Resource.Id.plotView);
            plotView.Model = this.StatisticsDetailsViewModel.DetailPlotModel;
            plotView.InvalidatePlot(true);
            renderDetails();
            ResizePlot();
        }

        public void OnNothingSelected(AdapterView parent)
        {
        }

        protected override void OnStart()
        {
            base.OnStart();
            // Runs on every start, including a return from another activity, so the plot is
            // rebound before it is resized.
            PlotView plotView = base.FindViewById<PlotView>(Resource.Id.plotView);
            plotView.Model = this.StatisticsDetailsViewModel.DetailPlotModel;
            ResizePlot();//https://oxyplot.codeplex.com/discussions/565137
        }

        /// <summary>
        /// Needed for correct resizing of plot when opening settingsview and returning, insanely buggy
        /// Updates after first spinner selection, minimal delay so user will not see drawing
        /// https://oxyplot.codeplex.com/discussions/565137
        /// </summary>
        private async void ResizePlot()
        {
            // Pie charts need no resize and have no loading overlay.
            if (this.StatisticsDetailsViewModel.PlotModelType == PlotModelType.PieChart)
            {
                return;
            }

            // The overlay covers the plot during the delay, and the await frees the UI thread in
            // the meantime.
            base.FindViewById<LinearLayout>(Resource.Id.LoadingLayout).Visibility = ViewStates.Visible;
            await Task.Delay(500);
            try
            {
                base.FindViewById<PlotView>(Resource.Id.plotView).Model = this.StatisticsDetailsViewModel.DetailPlotModel;
                // After rebinding, the default X axis is panned by 2, and the plot is redrawn with
                // false, which redraws without updating the data.
                base.FindViewById<PlotView>(Resource.Id.plotView).Model.DefaultXAxis.Pan(2);
                base.FindViewById<PlotView>(Resource.Id.plotView).InvalidatePlot(false);

                // Reached only when the steps above succeed; an exception is caught and leaves the
                // overlay showing.
                base.FindViewById<LinearLayout>(Resource.Id.LoadingLayout).Visibility = ViewStates.Gone;
            }
            catch (Exception)
            {

            }
        }
    }
}
