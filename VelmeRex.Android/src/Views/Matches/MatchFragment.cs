/*
 * Fragment whose view is the MatchFragment layout, inflated through the MvvmCross binding inflater
 * so the layout's bindings resolve against the fragment's view model.
 */
using Android.OS;
using Android.Views;
using Cirrious.MvvmCross.Binding.Droid.BindingContext;
using Cirrious.MvvmCross.Droid.Fragging.Fragments;
using VelmeRex.Core.ViewModels.Matches;
using Cirrious.MvvmCross.ViewModels;

namespace VelmeRex.Android.Views.Matches
{
    public class MatchFragment : MvxFragment
    {
        public MatchFragment()
        {
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            // The parent is null, so the container is not used when this layout is inflated.
            return this.BindingInflate(Resource.Layout.MatchFragment, null);
        }
    }
}
