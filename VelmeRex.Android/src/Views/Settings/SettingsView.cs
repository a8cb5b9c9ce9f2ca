/*
 * Settings activity that hosts a menu fragment and a details fragment side by side and coordinates
 * them. OnCreate removes any restored fragments, adds fresh ones, hands each its sub view model
 * and gives both a reference back to this activity. Picking a section loads it into the details
 * fragment and records a view. On phones, where the parent layout is twice the screen width, the
 * details then slide in by one screen width, and Back slides them out before it can leave the
 * activity.
 */
using System;
using Android.OS;
using Android.Widget;
using VelmeRex.Core.ViewModels.Settings;
using Android.Support.V7.Widget;
using Android.Support.V4.App;
using VelmeRex.Android.Views.Fragments.Settings;
using Android.Views;
using Android.Graphics;
using System.Collections.Generic;
using Android.Util;
using Android.Graphics.Drawables;
using Android.Animation;
using Android.Content.PM;

namespace VelmeRex.Android.Views.Settings
{
	[global::Android.App.Activity(ConfigurationChanges=ConfigChanges.ScreenSize | ConfigChanges.Orientation, WindowSoftInputMode = SoftInput.StateHidden)]
	public class SettingsView : Base.MvxActionBarActivity
	{
		private int _viewWidth;
		private VelmeRex.Android.Views.Fragments.Settings.SettingsMainFragment _settingsMainFragment;
		private SettingsDetailsFragment _settingsDetailsFragment;
		/// <summary>
		/// True while the phone details pane is slid into view. It decides whether Back animates or
		/// leaves the activity.
		/// </summary>
		private bool _hasBackState = false;

		protected SettingsViewModel SettingsViewModel {
			get
			{ 
				return ViewModel as SettingsViewModel; 
			}
		}
		public SettingsView ()
		{
		}

		protected override void OnCreate (global::Android.OS.Bundle bundle)
		{
			base.OnCreate (bundle);

			if (!Core.Infrastructure.Session.Instance.IsTablet) {
				// Phones are locked to portrait. Tablets can rotate, and the ConfigurationChanges
				// flags make the activity handle rotation itself instead of being recreated.
				this.RequestedOrientation = global::Android.Content.PM.ScreenOrientation.Portrait;
			}

			SetContentView (Resource.Layout.settings);

			// Setup toolbar
			var toolbar = FindViewById<global::Android.Support.V7.Widget.Toolbar> (Resource.Id.toolbar);
			toolbar.Title = SettingsViewModel.Title;
			SetSupportActionBar (toolbar);

			// Remove all fragments in view
			IList<global::Android.Support.V4.App.Fragment> fragments = this.SupportFragmentManager.Fragments;
			// Fragments restored from saved state would duplicate the ones added below, so each is
			// removed. CommitAllowingStateLoss doesn't throw if state has already been saved.
			if (fragments != null) {
				foreach (global::Android.Support.V4.App.Fragment fragment in fragments) {
					var transaction = this.SupportFragmentManager.BeginTransaction ();
					transaction.Remove (fragment);
					transaction.CommitAllowingStateLoss ();

				}
			}

			// Determine size of listing
			DisplayMetrics metrics = new DisplayMetrics();
			this.WindowManager.DefaultDisplay.GetMetrics(metrics);
			// Screen width in pixels, reused as the slide distance in AnimateDetails.
			_viewWidth = metrics.WidthPixels;


			if (!Core.Infrastructure.Session.Instance.IsTablet) {
				// On phones the parent is twice the screen width, holding the list and the details
				// side by side with the details off screen to the right.
				LinearLayout.LayoutParams nLayoutParams = new LinearLayout.LayoutParams (_viewWidth * 2, ViewGroup.LayoutParams.MatchParent);
				this.FindViewById<LinearLayout> (Resource.Id.parentLinearLayout).LayoutParameters = nLayoutParams;
			}

			_settingsMainFragment = new Fragments.Settings.SettingsMainFragment ();
			_settingsDetailsFragment = new SettingsDetailsFragment();
			_settingsDetailsFragment.SettingsView = this;
			var transactionInit = this.SupportFragmentManager.BeginTransaction();

			transactionInit.Add(Resource.Id.fragmentContainer, _settingsMainFragment, "fragmentSettingsMain");
			transactionInit.Add(Resource.Id.fragmentContainer, _settingsDetailsFragment, "fragmentSettingsDetail");
			// Commit runs asynchronously, so the view model and back-reference assignments below
			// happen before the fragments create their views.
			transactionInit.Commit();

			_settingsMainFragment.ViewModel = this.SettingsViewModel.SettingsMainViewModel;
			_settingsMainFragment.SettingsView = new WeakReference<SettingsView> (this);
			_settingsDetailsFragment.ViewModel = this.SettingsViewModel.SettingsDetailViewModel;
		}

		protected override void OnDestroy(){
			// Clears the back references so neither fragment points at the destroyed activity.
			_settingsMainFragment.SettingsView = null;
			_settingsDetailsFragment.SettingsView = null;
			base.OnDestroy();	
		}

		public override bool OnOptionsItemSelected (global::Android.Views.IMenuItem item)
		{
			// Goes through the overridden OnBackPressed, so the up arrow also slides the details
			// back first.
			OnBackPressed();
			return true;
		}

		public void LoadSection(int section){
			_settingsDetailsFragment.LoadSection (section);
			if (!VelmeRex.Core.Infrastructure.Session.Instance.IsTablet) {
				this.AnimateDetails (false);
			}

			// Recorded on every selection, on phone or tablet.
			SettingsViewModel.SettingsDetailViewModel.TrackView (section);
		}

		private void AnimateDetails(bool reverse = false){
			int fromPos = 0;
			// Forward runs from 0 to minus the width, for example 0 to -1080 on a 1080-pixel
			// screen, shifting the parent left to reveal its second half. Reverse runs from -1080
			// back to 0.
			int toPos = -_viewWidth;

			if (reverse) {
				fromPos = -_viewWidth;
				toPos = 0;
			}

			ObjectAnimator objAnimator;
			objAnimator = ObjectAnimator.OfFloat(this.FindViewById<LinearLayout>(Resource.Id.parentLinearLayout),
				"translationX", fromPos, toPos);
			objAnimator.Start ();

			// Set even for the reverse run. OnBackPressed resets it to false right after calling
			// this.
			_hasBackState = true;
		}

		public override void OnBackPressed(){
			if (_hasBackState) {
				AnimateDetails (true);
				_hasBackState = false;
			} else {
				base.OnBackPressed ();	
			}
		}
	}
}
