/*
 * Converts between pixels and density-independent pixels using the display density, rounding to
 * the nearest integer. For example, at density 2.0, 15 px gives 7.5 and rounds to 8 dp, and 10 dp
 * gives 20 px.
 */
using System;
using Android.Content;

namespace VelmeRex.Android.Utils
{
    // Add styling stuff to fix our UI

    class CustomAndroidUtils
    {
        public CustomAndroidUtils()
        {
        }


        public static int DpFromPx(Context context, float px)
        {
            return Java.Lang.Math.Round(px / context.Resources.DisplayMetrics.Density);
        }

        public static int PxFromDp(Context context, float dp)
        {
            return Java.Lang.Math.Round(dp * context.Resources.DisplayMetrics.Density);
        }
    }
}
