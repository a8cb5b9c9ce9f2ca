/*
 * Builds a dashboard tile for the previous match. It inflates a bound layout and picks the
 * football or rugby picture. On tablets it gives the tile half the weight in a linear row. Button
 * clicks go to the view model's GoToMatch, and ReloadList swaps in a new view model after the
 * dashboard reloads.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using Cirrious.MvvmCross.Binding.Droid.BindingContext;
using Cirrious.MvvmCross.Droid.Fragging.Fragments;
using VelmeRex.Core.Infrastructure;
using VelmeRex.Core.ViewModels.Dashboard.Widgets;

namespace VelmeRex.Android.Views.Fragments.Widgets
{
    public class PreviousMatchWidgetFragment : MvxFragment
    {
        public PreviousMatchWidgetFragment()
        {
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            var view = this.BindingInflate(Resource.Layout.PreviousMatchWidgetFragment, null);

            if (Configuration.SportType == SportType.Football)
            {
                view.FindViewById<ImageView>(Resource.Id.PreviousMatchWidget_Image).SetImageResource(Resource.Drawable.widget_previous_match_soccer);
            }
            else
            {
                view.FindViewById<ImageView>(Resource.Id.PreviousMatchWidget_Image).SetImageResource(Resource.Drawable.widget_previous_match_rugby);
            }

            if (Session.Instance.IsTablet)
            {
                // Weight 0.5 with MatchParent sizes lets the parent LinearLayout split spare room
                // by weight, so two tiles of 0.5 each get equal halves.
                LinearLayout.LayoutParams parameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent, 0.5f);
                view.LayoutParameters = parameters;
            }

            // ViewModel is cast when the click happens, not when the handler is attached, so a
            // view model set later by ReloadList is the one used.
            view.FindViewById<Button>(Resource.Id.PreviousMatchWidget_Button).Click += (sender, args) =>
            {
                ((PreviousMatchWidgetViewModel)ViewModel).GoToMatch();
            };

            return view;
        }

        /// <summary>
        /// Binds the tile again to its widget after a reload, so it shows the new data.
        /// </summary>
        public void ReloadList(PreviousMatchWidgetViewModel viewModel)
        {
            ViewModel = viewModel;
        }
    }
}
