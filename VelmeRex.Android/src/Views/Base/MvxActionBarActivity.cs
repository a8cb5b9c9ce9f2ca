/*
 * Base activity that joins an AppCompat action bar with MvvmCross binding. It owns a binding
 * context whose data context is the view model, and it inflates layouts through that context so
 * bindings in the layout are applied. On each start it sets up the action bar from the view model,
 * and on phones it locks the orientation to portrait. Setting ViewModel calls the OnViewModelSet
 * hook for subclasses.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using Android.Text;
using Android.Graphics.Drawables;
using Cirrious.MvvmCross.Droid.Views;
using Android.Content;
using Cirrious.CrossCore.Droid.Views;
using Cirrious.MvvmCross.Views;
using Cirrious.MvvmCross.ViewModels;
using Android.Graphics;
using Cirrious.CrossCore.Core;
using Cirrious.MvvmCross.Binding.Droid.Views;
using Cirrious.MvvmCross.Binding.BindingContext;
using Cirrious.MvvmCross.Binding.Droid.BindingContext;
using VelmeRex.Core.ViewModels.Base;
using VelmeRex.Core.Infrastructure;
using Cirrious.MvvmCross.Plugins.File;
using Cirrious.CrossCore;
using OxyPlot;



namespace VelmeRex.Android.Views.Base
{
    public class MvxActionBarActivity
        : MvxActionBarEventSourceActivity
        , IMvxAndroidView
        , IMvxLayoutInflater
        , IMvxStartActivityForResult
        , IMvxBindingContextOwner
    {


        public MvxActionBarActivity()
        {
            // The context is created in the constructor so it exists before OnCreate or any
            // SetContentView call.
            BindingContext = new MvxAndroidBindingContext(this, this);
            this.AddEventListeners();
        }

        protected override void OnCreate(Bundle bundle)
        {    
            base.OnCreate(bundle);
			// Tablets keep their normal orientation; only phones are forced into portrait.
			if (!Session.Instance.IsTablet)
                RequestedOrientation = ScreenOrientation.Portrait;
        }

        public object DataContext
        {
            get { return BindingContext.DataContext; }
            set { BindingContext.DataContext = value; }
        }

        public IMvxViewModel ViewModel
        {
            get { return DataContext as IMvxViewModel; }
            // DataContext is assigned before the hook runs, so overrides of OnViewModelSet see the
            // new model.
            set { DataContext = value; OnViewModelSet(); }
        }

        public void MvxInternalStartActivityForResult(Intent intent, int requestCode)
        {
            // Calls the base StartActivityForResult directly, so nothing this class adds runs on
            // that call.
            base.StartActivityForResult(intent, requestCode);
        }

        #region IMvxBindingContextOwner Implementation
        public IMvxBindingContext BindingContext { get; set; }
        #endregion


        public override void SetContentView(int layoutResId)
        {
            // Inflating through BindingInflate applies the binding attributes in the layout. The
            // View overload then sets the result as the content.
            var view = this.BindingInflate(layoutResId, null);
            SetContentView(view);

        }

        protected virtual void OnViewModelSet()
        {
        }


        protected override void OnStart()
        {
            base.OnStart();

            // Running on every start also refreshes the title when the user returns to the
            // activity.
            SetBackArrow();
        }


        void SetBackArrow()
        {
            var upArrow = Resources.GetDrawable(Resource.Drawable.abc_ic_ab_back_mtrl_am_alpha);
            // The view model must be a BaseViewModel. Otherwise the cast throws, and a null view
            // model throws when Title is read.
            SupportActionBar.Title = ((BaseViewModel)(ViewModel)).Title;
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowHomeEnabled(true);
            // SrcAtop tints the arrow white and keeps its shape.
            upArrow.SetColorFilter(global::Android.Graphics.Color.White, PorterDuff.Mode.SrcAtop);
            SupportActionBar.SetHomeAsUpIndicator(upArrow);

           


        }


    }
}
