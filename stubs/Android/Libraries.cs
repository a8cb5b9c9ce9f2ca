// Plain stand-ins for two Android view libraries the screens use: com.refractored.fab's
// FloatingActionButton and OxyPlot.Xamarin.Android's PlotView (it updates its model, built by the
// served OxyPlot.Core, when the model is set or the plot invalidated). Nothing is drawn here.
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
        private PlotModel _model;

        public PlotModel Model
        {
            get { return _model; }
            set
            {
                _model = value;
                InvalidatePlot(true);
            }
        }

        public void InvalidatePlot(bool updateData) => ((IPlotModel)_model)?.Update(updateData);
    }
}
