/*
 * Fragment that inflates the feedback widget layout with MvvmCross data binding. It wires the
 * widget's single button to navigate to the feedback screen through the bound
 * FeedbackWidgetViewModel.
 */
using Android.App;
using Android.Content;
using Android.Gms.Analytics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using VelmeRex.Core;
using VelmeRex.Android.Views.Base;
using Cirrious.MvvmCross.Droid.Fragging.Fragments;
using Cirrious.MvvmCross.Binding.Droid.BindingContext;

namespace VelmeRex.Android
{
	public class FeedbackWidgetFragment : MvxFragment
	{
		public FeedbackWidgetFragment ()
		{

		}

		public override global::Android.Views.View OnCreateView (global::Android.Views.LayoutInflater inflater, global::Android.Views.ViewGroup container, global::Android.OS.Bundle savedInstanceState)
		{
			base.OnCreateView (inflater, container, savedInstanceState);
			// Passing null as the parent means the root's XML layout parameters aren't resolved
			// against the container.
			var view = this.BindingInflate(Resource.Layout.feedbackWidget, null);

			// The cast inside throws if a different view model type is bound.
			view.FindViewById<Button> (Resource.Id.FeedbackWidgetViewButton).Click += (sender, e) => {
				((VelmeRex.Core.FeedbackWidgetViewModel)(this.ViewModel)).GoToFeedbackView();
			};

			return view;
		}

	}
}
