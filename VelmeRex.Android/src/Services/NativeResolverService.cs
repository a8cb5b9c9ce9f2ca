/*
 * Answers the shared core's device-specific questions on Android: temperature unit, language and
 * app name from the current locale, the database file path, short user messages and analytics
 * tracking. Locale checks read Locale.Default on every call, so a locale change shows up on the
 * next call. ShowToast picks a plain Toast below Lollipop and a coloured Snackbar from Lollipop
 * on, using FindTextView to restyle the snackbar's text. The two tracking methods pass their
 * arguments to the GAService singleton.
 */
using VelmeRex.Core.Infrastructure;
using VelmeRex.Core.Services.NativeResolver;
using Android.Content;
using Android.App;
using System.IO;
using Android.OS;
using Java.Util;
using System.Drawing;
using Android.Views;
using Android.Widget;
using Java.Lang;
using Cirrious.MvvmCross.Droid.Views;
using Cirrious.CrossCore;
using Cirrious.CrossCore.Droid.Platform;

namespace VelmeRex.Android.Services
{
    class NativeResolverService : INativeResolverService
    {
        public NativeResolverService()
        {
        }

        #region INativeResolverService implementation

        public Activity CurrentActivity { get; set; }

        /// <summary>
        /// Only the region decides: a device set to the US region gets Fahrenheit whatever its
        /// language is.
        /// </summary>
        public bool ShouldUseFahrenheit()
        {
            return Locale.Default.Country == "US";
        }

        public Language GetLanguage()
        {
            var language = Language.English;
            // ISO3Language gives three-letter codes, so "nld" matches every Dutch locale, such as
            // nl-NL and nl-BE. Every other language falls back to English.
            switch (Locale.Default.ISO3Language.ToLower())
            {
                case "nld":
                    language = Language.Dutch;
                    break;
                default:
                    break;
            }


            return language;

        }
        public string GetDatabasePath()
        {
            string dbName = "databasev2.db";
            // The file sits in the app's Personal folder; changing dbName makes the app open a
            // different file, not rename the existing one.
            var folderPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            return System.IO.Path.Combine(folderPath, dbName);
        }

        public string GetAppName()
        {
            // The region is checked first, then the language, then the sport. For example, a US
            // device with FieldHockey gives "Field Hockey Insights", and a Dutch device outside
            // the US with any other sport gives "Voetbal Insights".
            if (Locale.Default.Country.Equals("US"))
            {
                if (Configuration.SportType == SportType.FieldHockey)
                    return "Field Hockey Insights";
                else
                    return "Soccer Insights";
            }
            else

            {
                switch (Locale.Default.ISO3Language.ToLower())
                {
                    case "nld":

                        if (Configuration.SportType == SportType.FieldHockey)
                            return "Hockey Insights";
                        else
                            return "Voetbal Insights";
                    default:
                        if (Configuration.SportType == SportType.FieldHockey)
                            return "Hockey Insights";
                        else
                            return "Football Insights";
                }

            }
        }

        public void ShowToast(string title, string message, Color color)
        {

            // Below Lollipop the title and colour are ignored and only the message is shown. Any
            // exception is swallowed, so the message is then silently dropped.
            if (Build.VERSION.SdkInt < BuildVersionCodes.Lollipop)
            {
                try
                {
                    Toast.MakeText(global::Android.App.Application.Context, message,ToastLength.Short).Show();
                }
                catch (System.Exception)
                {
                }
                return;
            }
             
            // The snackbar is anchored to the content view of the top activity tracked by
            // MvvmCross.
            var activity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity;
            var view = activity.Window.DecorView.RootView.FindViewById(global::Android.Resource.Id.Content);

            // The raw markup is passed to Make first and is then replaced by the rendered
            // Html.FromHtml text before Show.
            var messageFormatted = string.Format("<b>{0}</b>",title); 
            if (!string.IsNullOrWhiteSpace (message))
                messageFormatted += string.Format ("\n<br /><i>{0}</i>",message);

            // The duration is 1000 milliseconds.
            var snackbar = global::Android.Support.Design.Widget.Snackbar.Make(view, messageFormatted, 1000);
            // Only R, G and B are copied, so the alpha of the given colour is not used.
            snackbar.View.SetBackgroundColor(new global::Android.Graphics.Color(color.R, color.G,color.B));
            TextView txt = FindTextView(snackbar);
            txt.SetTextColor(global::Android.Graphics.Color.White);

            txt.TextFormatted = global::Android.Text.Html.FromHtml(messageFormatted);
            snackbar.Show();

        }
       

        /// <summary>
        /// Returns the first TextView child of the snackbar's view. It throws if there is none, and
        /// nothing on the Lollipop path of ShowToast catches that.
        /// </summary>
        protected static TextView FindTextView(global::Android.Support.Design.Widget.Snackbar bar)
        {
            var group = (ViewGroup)bar.View;

            for (int i = 0; i < group.ChildCount; ++i)
            {
                if (group.GetChildAt(i) is TextView)
                {
                    return (TextView)group.GetChildAt(i);
                }
            }
            throw new System.Exception("No textview found on snackbar");
        }

        #endregion


        #region Analytics provider

        public void TrackView(string tag)
        {

            GAService.GetGASInstance().Track_App_Page(tag);
        }

        public void TrackEvent(string tag, string parameters)
        {
            // Every event is sent under the fixed category "General".
            GAService.GetGASInstance().Track_App_Event("General", tag, parameters);
        }
        #endregion
    }


}
