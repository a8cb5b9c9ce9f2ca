/*
 * Edits one opponent. The screen sets up a toolbar and saves through the OpponentViewModel,
 * leaving only when the save succeeds. Any menu item, including the up button, returns to the
 * previous screen.
 */
using Android.App;
using Android.OS;
using VelmeRex.Android.Views.Base;
using Android.Views;
using Android.Widget;
using Android.Support.V7.Widget;
using VelmeRex.Core.Infrastructure;
using VelmeRex.Core.ViewModels.Matches.Opponents;
using Toolbar = Android.Support.V7.Widget.Toolbar;

namespace VelmeRex.Android.Views.Matches.Opponents
{
	/// <summary>
	/// No configuration changes are declared, so rotation recreates this activity under Android's
	/// default handling.
	/// </summary>
	[Activity()]
    public class OpponentView : MvxActionBarActivity
    {
        public OpponentView()
        {
        }

		protected OpponentViewModel OpponentViewModel
		{
			get { return ViewModel as OpponentViewModel; }
		}

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.OpponentView);

            var toolbar = FindViewById<Toolbar>(Resource.Id.OpponentsView_Toolbar);
            SetSupportActionBar(toolbar);

			// When Save returns false the screen stays open with the entered values.
			FindViewById<Button>(Resource.Id.OpponentView_Save).Click += (sender, args) =>
			{
				if(OpponentViewModel.Save())
				{
					OnBackPressed();
				}
			};

            if (Session.Instance.IsTablet)
            {
                LinearLayout.LayoutParams parameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);
                // Pixel margins of 200 on both sides narrow the form on tablets.
                parameters.SetMargins(200, 0, 200, 0);
                FindViewById<LinearLayout>(Resource.Id.OpponentVieww_MainLayout).LayoutParameters = parameters;
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {

                default:
                    OnBackPressed();
                    break;

            }
            return true;
        }
    }
}
