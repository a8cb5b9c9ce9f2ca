/*
 * Binds one statistics widget to its view model and draws its chart. OnCreateView inflates the
 * bound layout, wires the details button and, on tablets, gives the widget half of a row. Render
 * must come after OnCreateView because it uses View. It sets the plot model, builds a pie-chart
 * legend once, then pans and redraws the plot after a short delay. The legendIsDrawn flag is reset
 * with each new view, so repeated Render calls on one view add no duplicate legend rows.
 */
using System;
using System.Threading.Tasks;
using Android.OS;
using Android.Views;
using Android.Widget;
using Cirrious.MvvmCross.Binding.Droid.BindingContext;
using Cirrious.MvvmCross.Droid.Fragging.Fragments;
using OxyPlot;
using VelmeRex.Android.Utils;
using VelmeRex.Core.Infrastructure;
using VelmeRex.Core.Models.Statistics;
using VelmeRex.Core.Resources.OxyColors;
using VelmeRex.Core.ViewModels.Statistics.Widgets;

namespace VelmeRex.Android.Views.Fragments.Statistics
{
    public class StatisticsWidgetFragment : MvxFragment
    {
        private bool legendIsDrawn;

        public override global::Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            // A freshly inflated view has an empty legend layout, so the legend must be drawn
            // again for it.
            legendIsDrawn = false;
            var view = this.BindingInflate(Resource.Layout.StatisticsWidgetFragment, null);
            view.FindViewById<Button>(Resource.Id.DetailsButton).Click += delegate
            {
                // Navigation to details is skipped while the view model reports no data.
                if (!((StatisticsWidgetViewModel) ViewModel).NoData)
                {
                    ((StatisticsWidgetViewModel) ViewModel).GoToDetails();
                }
            };
            if (Session.Instance.IsTablet)
            {
                // A weight of 1f/2 is 0.5, letting two widgets share a row. Plain integer 1/2
                // would evaluate to 0.
                var layoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent, 1f/2);
                view.LayoutParameters = layoutParams;
            }
            return view;
        }
        public void OnNothingSelected(AdapterView parent)
        {
        }
        public void Render()
        {
            View.FindViewById<OxyPlot.Xamarin.Android.PlotView>(Resource.Id.statisticsPlotView).Model = ((StatisticsWidgetViewModel) DataContext).PlotModel;
            if (((StatisticsWidgetViewModel) DataContext).PlotModelType == PlotModelType.PieChart &&
                legendIsDrawn == false)
            {
                drawLegend();
            }
            ResizePlot();
        }

        /// <summary>
        /// Waits 10 ms after the model is assigned, then pans the default X axis by 2 and redraws
        /// without refreshing data. Only then does it make the plot visible. Any exception, for
        /// example a missing axis or a null View after the fragment is gone, is swallowed, and the
        /// plot keeps its earlier visibility.
        /// </summary>
        private async void ResizePlot()
        {
            await Task.Delay(10);
            try
            {
                View.FindViewById<OxyPlot.Xamarin.Android.PlotView>(Resource.Id.statisticsPlotView).Model.DefaultXAxis.Pan(2);
                View.FindViewById<OxyPlot.Xamarin.Android.PlotView>(Resource.Id.statisticsPlotView).InvalidatePlot(false);
                View.FindViewById<OxyPlot.Xamarin.Android.PlotView>(Resource.Id.statisticsPlotView).Visibility =
                    ViewStates.Visible;
            }
            catch (Exception)
            {
            }
          
        }

        /// <summary>
        /// Adds one horizontal row per statistic: a 15 dp colour square with 5 dp side margins,
        /// followed by the label at text size 15. Colours cycle by index modulo the palette size.
        /// For example, with 8 colours the ninth statistic reuses the first colour.
        /// </summary>
        private void drawLegend()
        {
            var legendLayout = View.FindViewById<LinearLayout>(Resource.Id.legendLayout);
            for (int i = 0; i < ((StatisticsWidgetViewModel) DataContext).Statistics.Count; i++)
            {
                var linearLayout = new LinearLayout(Activity) {Orientation = Orientation.Horizontal};
                var linearLayoutLayoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.WrapContent)
                {
                    Gravity = GravityFlags.CenterVertical
                };
                var marker = new LinearLayout(Activity);
                OxyColor oxyColor = SiOxyColors.SiColors[i%SiOxyColors.SiColors.Count];
                // OxyColor channels are bytes, so they map directly to an opaque Android colour.
                marker.SetBackgroundColor(global::Android.Graphics.Color.Rgb((int)oxyColor.R,(int)oxyColor.G, (int)oxyColor.B));
                var layoutParams = new LinearLayout.LayoutParams(CustomAndroidUtils.PxFromDp(Activity,15), CustomAndroidUtils.PxFromDp(Activity,15))
                {
                    LeftMargin = CustomAndroidUtils.PxFromDp(Activity,5),
                    RightMargin = CustomAndroidUtils.PxFromDp(Activity, 5),
                    Gravity = GravityFlags.CenterVertical
                };
                linearLayout.AddView(marker,layoutParams);
                linearLayout.AddView(new TextView(Activity) { Text = ((StatisticsWidgetViewModel)DataContext).Statistics[i].Label, TextSize = 15 });

                linearLayout.LayoutParameters = linearLayoutLayoutParams;
                legendLayout.AddView(linearLayout);
            }
            legendIsDrawn = true;
        }
    }
}
