// Plain stand-ins for two Android view libraries the screens use: com.refractored.fab's
// FloatingActionButton and OxyPlot.Xamarin.Android's PlotView (which only holds its model; the
// served OxyPlot.Core builds the models). Nothing is drawn here.
using Android.Views;
using Android.Widget;

namespace com.refractored.fab
{
    public class FloatingActionButton : ImageView
    {
        public void AttachToListView(AbsListView listView) { }
    }
}

namespace OxyPlot.Xamarin.Android
{
    public class PlotView : View
    {
        public PlotModel Model { get; set; }

        public void InvalidatePlot(bool updateData) { }
    }
}
