/*
 * Each lifecycle override wraps the AppCompat base call with the matching IMvxEventSourceActivity
 * event. The create, start, restart and resume events fire after the base call, so listeners see
 * the activity already set up. The pause, stop and destroy events fire before it, so listeners run
 * while the activity is still intact.
 */
using System;
using Android.OS;
using Android.Support.V7.App;
using Cirrious.CrossCore.Core;
using Cirrious.CrossCore.Droid.Views;

namespace VelmeRex.Android.Views.Base
{
    /// <summary>
    /// An AppCompat activity that raises the MvvmCross activity events, so the listeners that
    /// MvxActionBarActivity adds (AddEventListeners) can attach the view model and follow its
    /// lifecycle.
    /// </summary>
    public class MvxActionBarEventSourceActivity
        : AppCompatActivity
        , IMvxEventSourceActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            // CreateWillBeCalled runs ahead of AppCompat's own create work, so its listeners act
            // before the base class does; CreateCalled then reports the finished create with the
            // same bundle.
            CreateWillBeCalled.Raise(this, bundle);
            base.OnCreate(bundle);
            CreateCalled.Raise(this, bundle);
        }

        protected override void OnStart()
        {
            base.OnStart();
            StartCalled.Raise(this);
        }

        protected override void OnRestart()
        {
            base.OnRestart();
            RestartCalled.Raise(this);
        }

        protected override void OnResume()
        {
            base.OnResume();
            ResumeCalled.Raise(this);
        }

        protected override void OnPause()
        {
            PauseCalled.Raise(this);
            base.OnPause();
        }

        protected override void OnStop()
        {
            StopCalled.Raise(this);
            base.OnStop();
        }

        protected override void OnDestroy()
        {
            DestroyCalled.Raise(this);
            base.OnDestroy();
        }

        public event EventHandler<MvxValueEventArgs<Bundle>> CreateWillBeCalled;
        public event EventHandler<MvxValueEventArgs<Bundle>> CreateCalled;
        public event EventHandler StartCalled;
        public event EventHandler RestartCalled;
        public event EventHandler ResumeCalled;
        public event EventHandler PauseCalled;
        public event EventHandler StopCalled;
        public event EventHandler DestroyCalled;
    }
}
