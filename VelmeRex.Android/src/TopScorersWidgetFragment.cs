/*
 * Fragment that inflates the top scorers widget layout with MvvmCross data binding. ReloadList
 * swaps in a new view model so the layout's bindings read from it.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using VelmeRex.Core;
using VelmeRex.Android.Views.Base;
using Cirrious.MvvmCross.Droid.Fragging.Fragments;
using Cirrious.MvvmCross.Binding.Droid.BindingContext;
using VelmeRex.Core.Infrastructure;
using Android.Graphics.Drawables;
using Android.Graphics;
using VelmeRex.Android.Utils;
using Android.Support.V7.Widget;
using Cirrious.MvvmCross.Plugins.Visibility;
using Android.Util;
using VelmeRex.Core.ViewModels;

namespace VelmeRex.Android
{
    [Activity(ConfigurationChanges=global::Android.Content.PM.ConfigChanges.ScreenSize | global::Android.Content.PM.ConfigChanges.Orientation)]
    public class TopScorersWidgetFragment : MvxFragment
    {
        public TopScorersWidgetFragment ()
        {
            
        }
        protected TopScorersWidgetViewModel TopScorersWidgetViewModel
        {
            // Null when a view model of another type is bound.
            get { return ViewModel as TopScorersWidgetViewModel; }
        }

        public override global::Android.Views.View OnCreateView (global::Android.Views.LayoutInflater inflater, global::Android.Views.ViewGroup container, global::Android.OS.Bundle savedInstanceState)
        {
            base.OnCreateView (inflater, container, savedInstanceState);
            // The inflated bindings read from this fragment's ViewModel, so they follow whatever
            // instance ReloadList later assigns.
            return this.BindingInflate (Resource.Layout.topScorersWidget, null);
        }

        /// <summary>
        /// Binds the list again to its widget after a reload: the widget fills its list after
        /// announcing it, so only a new binding shows the scorers.
        /// </summary>
        public void ReloadList(TopScorersWidgetViewModel viewModel)
        {
            // On an MvvmCross fragment, assigning ViewModel sets the data context of its binding
            // context, so the layout's bindings read from the new instance.
            ViewModel = viewModel;
        }
        
    }
}
