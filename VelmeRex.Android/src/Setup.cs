/*
 * Bootstraps MvvmCross for the Android app. The setup creates the core App, installs
 * CustomPresenter and a debug trace, and registers the Android native resolver and SQLite platform
 * in the IoC container. It starts Insights in the constructor with a key chosen by the test flag
 * and the sport type. The splash activity is the launcher and initializes the GAService singleton.
 */
using Cirrious.MvvmCross.Droid.Platform;
using Cirrious.CrossCore.Platform;
using Cirrious.CrossCore.Droid.Platform;
using VelmeRex.Core.Infrastructure;
using Android.Content;
using Cirrious.MvvmCross.Droid.Views;
using VelmeRex.Android.Services;
using Cirrious.MvvmCross.ViewModels;
using VelmeRex.Core;
using Cirrious.MvvmCross.Binding.Droid.Views;
using Cirrious.MvvmCross.Binding.BindingContext;
using Android.App;
using Android.OS;
using Android.Views;
using VelmeRex.Core.ViewModels.Base;
using Android.Widget;
using Android.Support.Design.Widget;
using VelmeRex.Android.Utils;


namespace VelmeRex.Android {
	public class Setup
		: MvxAndroidSetup {
		public Setup(Context applicationContext)
			: base(applicationContext) {
			SetupInsights();
				
			}

			protected override IMvxApplication CreateApp()
			{
			   
				return new Core.App();
			}

		private void SetupInsights(){

			// Test builds use the debug-mode key; other builds choose their key by sport type.
			if (Configuration.IsTestVersion)
				Xamarin.Insights.Initialize(Xamarin.Insights.DebugModeKey, ApplicationContext);
			else
			{

				if (Configuration.SportType == SportType.FieldHockey)
					Xamarin.Insights.Initialize("YOUR_INSIGHTS_API_KEY_HOCKEY", ApplicationContext);
				else
					Xamarin.Insights.Initialize("YOUR_INSIGHTS_API_KEY_FOOTBALL", ApplicationContext);
			}

		}

		protected override IMvxAndroidViewPresenter CreateViewPresenter() {

			// The platform is recorded when the presenter is created, so anything that reads
			// Session.Instance.Platform earlier sees its previous value.
			Session.Instance.Platform = VelmeRex.Core.Infrastructure.Platform.Android;
			return new CustomPresenter();
		}
	

		protected override Cirrious.CrossCore.Platform.IMvxTrace CreateDebugTrace()
		{
			return new DebugTrace();
		}


			protected override void InitializeIoC() {
				// The base call must run first so that the container exists before the
				// registrations below.
				base.InitializeIoC();
				// RegisterType makes a new instance on each resolve, not a singleton.
				Cirrious.CrossCore.Mvx.RegisterType<Core.Services.NativeResolver.INativeResolverService, Services.NativeResolverService>();
				Cirrious.CrossCore.Mvx.RegisterType<SQLite.Net.Interop.ISQLitePlatform, SQLite.Net.Platform.XamarinAndroid.SQLitePlatformAndroid>();

			}




		}

	/// <summary>
	/// NoHistory takes the splash off the back stack once the app navigates away from it.
	/// </summary>
	[Activity(Label = "Insights", MainLauncher = true, Icon="@drawable/icon", Theme="@style/Theme.Splash", NoHistory=true)]
	public class SplashScreen : MvxSplashScreenActivity {
		public SplashScreen()
			: base(Resource.Layout.SplashScreen) {
			GAService.GetGASInstance().Initialize();
		}
	}




}
