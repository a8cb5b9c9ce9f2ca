using System.Collections.Generic;
using OxyPlot;

namespace VelmeRex.Core.Resources.OxyColors
{
    /// <summary>
    /// Holds a fixed palette of fully opaque RGB colors for OxyPlot, plus a list of them in a set
    /// order.
    /// </summary>
    public static class SiOxyColors
    {
        public static OxyColor SiBlue = OxyColor.FromRgb(65, 132, 187);
        public static OxyColor SiDeepPurple = OxyColor.FromRgb(82, 80, 197);
        public static OxyColor SiYellow = OxyColor.FromRgb(255, 211, 77);
        public static OxyColor SiOrange = OxyColor.FromRgb(255, 180, 77);
        public static OxyColor SiGreen = OxyColor.FromRgb(153, 197, 79);
        public static OxyColor SiDarkGreen = OxyColor.FromRgb(65, 163, 81);
        public static OxyColor SiRed = OxyColor.FromRgb(213, 95, 85);
        public static OxyColor SiPurple = OxyColor.FromRgb(175, 70, 123);

        /// <summary>
        /// Static field initializers run in textual order, so this list must stay below the color
        /// fields; moved above them, it would be filled with default values instead of the colors.
        /// </summary>
        public static List<OxyColor> SiColors = new List<OxyColor>()
        {
            SiBlue,
            SiGreen,
            SiYellow,
            SiRed,
            SiDeepPurple,
            SiDarkGreen,
            SiOrange,
            SiPurple
        };

    }
}
