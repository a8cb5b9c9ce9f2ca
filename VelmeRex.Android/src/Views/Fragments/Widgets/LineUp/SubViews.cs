/*
 * Builds, entirely in code, the views for players placed on a line-up pitch and for substitutes in
 * a side bar. GetPlayerView makes a vertical column with a numbered shirt above a name label,
 * positioned by margins in a FrameLayout parent at a slot picked by index. GetSubstituteView makes
 * a horizontal row with a smaller numbered shirt and name, pinned to the right edge. Both attach
 * the given MatchLineUpWidget as touch listener and use larger sizes when Session marks the device
 * as a tablet.
 */
using Android.App;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using VelmeRex.Android.Utils;
using VelmeRex.Core.Infrastructure;
using VelmeRex.Core.Models;

namespace VelmeRex.Android.Views.Fragments.Widgets.LineUp
{
    public class SubViews
    {
        /// <summary>
        /// offset is the width of one player slot in pixels, and lineTop is the row's top edge in
        /// pixels. The returned layout carries FrameLayout parameters, so its parent must be a
        /// FrameLayout.
        /// </summary>
        public static LinearLayout GetPlayerView(Activity activity, MatchLineUpWidget matchLineUpWidget, Player player, int offset, int iconHeight, int iconWidth, int lineTop, int index, int pitchMarginLeft)
        {
            var metrics = activity.Resources.DisplayMetrics;

            var playerLayout = new LinearLayout(activity);
            playerLayout.SetGravity(GravityFlags.CenterHorizontal);
            playerLayout.SetOnTouchListener(matchLineUpWidget);
            playerLayout.Orientation = Orientation.Vertical;

            FrameLayout.LayoutParams playerLayoutParams;
            if (Session.Instance.IsTablet)
            {
                // The height is the shirt icon plus room for the name label: 30 dp on tablets, 20
                // dp on phones, converted to pixels with the display density.
                playerLayoutParams = new FrameLayout.LayoutParams(offset, iconHeight + (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 30, metrics));
            }
            else
            {
                playerLayoutParams = new FrameLayout.LayoutParams(offset, iconHeight + (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 20, metrics));
            }
            // Left margin = pitch margin + slot start + half the unused slot width + 5 dp. The
            // layout is exactly offset wide, so the half term is always 0. For example,
            // pitchMarginLeft 10, offset 100, index 2 at density 2 gives 10 + 200 + 0 + 10 = 220
            // px.
            playerLayoutParams.SetMargins(
                pitchMarginLeft + offset * index + (int)Java.Lang.Math.Floor((offset - playerLayoutParams.Width) / 2d) + (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 5, metrics),
                lineTop, 0, 0);
            playerLayout.LayoutParameters = playerLayoutParams;

            var shirtLayout = new FrameLayout(activity);
            shirtLayout.LayoutParameters = new LinearLayout.LayoutParams(iconWidth, iconHeight);

            var shirtImage = new ImageView(activity);
            shirtImage.SetScaleType(ImageView.ScaleType.FitXy);
            // Rgb565 decodes the shirt at 2 bytes per pixel with no alpha, half the memory of the
            // default ARGB_8888.
            var options = new BitmapFactory.Options { InPreferredConfig = Bitmap.Config.Rgb565 };
            using (var bitmap = BitmapFactory.DecodeResource(activity.Resources, Resource.Drawable.shirt, options))
            {
                shirtImage.SetImageBitmap(bitmap);
            }
            shirtLayout.AddView(shirtImage);

            var numberText = new TextView(activity) { Gravity = GravityFlags.CenterHorizontal };
            var numberLayoutParams = new FrameLayout.LayoutParams(FrameLayout.LayoutParams.MatchParent, FrameLayout.LayoutParams.MatchParent);
            // This 10 is raw pixels, not dp, so the number's distance from the shirt top does not
            // scale with density.
            numberLayoutParams.SetMargins(0, 10, 0, 0);
            numberText.LayoutParameters = numberLayoutParams;
            numberText.SetTextColor(Color.ParseColor("#4183bb"));
            numberText.SetTextSize(ComplexUnitType.Dip, 12);
            numberText.Text = string.Empty + player.Number;
            shirtLayout.AddView(numberText);

            var nameText = new TextView(activity) { Gravity = GravityFlags.Center };
            nameText.SetPadding(0, 0, 0, 0);
            nameText.SetBackgroundColor(Color.White);
            if (Session.Instance.IsTablet)
            {
                nameText.SetTextSize(ComplexUnitType.Dip, 16);
            }
            else
            {
                nameText.SetTextSize(ComplexUnitType.Dip, 12);
            }
            nameText.SetTextColor(Color.ParseColor("#99c54f"));

            LinearLayout.LayoutParams nameLayoutParams;
            if (Session.Instance.IsTablet)
            {
                nameLayoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 22, metrics));
            }
            else
            {
                nameLayoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 16, metrics));
            }
            // A 2 dp top margin separates the name label from the shirt above it.
            nameLayoutParams.SetMargins(0, (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 2, metrics), 0, 0);
            nameText.LayoutParameters = nameLayoutParams;
            nameText.Text = player.Name;

            playerLayout.AddView(shirtLayout);
            playerLayout.AddView(nameText);
            return playerLayout;
        }

        /// <summary>
        /// Unlike GetPlayerView, this method takes leftBarWidth and the icon sizes in dp and
        /// converts them here. viewWidth and top are already pixels.
        /// </summary>
        public static LinearLayout GetSubstituteView(MatchLineUpWidget matchLineUpWidget, Activity activity, int viewWidth, int top, int index, Player sub, int leftBarWidth)
        {
            var substituteLayout = new LinearLayout(activity) { Orientation = Orientation.Horizontal };

            int iconWidth = 24;
            int iconHeight = 20;
            if (Session.Instance.IsTablet)
            {
                iconHeight = 30;
                iconWidth = 36;
            }

            var substituteLayoutParams = new FrameLayout.LayoutParams(CustomAndroidUtils.PxFromDp(activity, leftBarWidth), CustomAndroidUtils.PxFromDp(activity, 39));
            // Subtracting the row's own width from viewWidth right-aligns it. For example,
            // viewWidth 1080 px with leftBarWidth 80 dp at density 3 (240 px) gives a left margin
            // of 840 px.
            substituteLayoutParams.SetMargins(viewWidth - substituteLayoutParams.Width, top + 1, 0, 0);
            substituteLayout.LayoutParameters = substituteLayoutParams;
            substituteLayout.SetPadding(CustomAndroidUtils.PxFromDp(activity, 5), CustomAndroidUtils.PxFromDp(activity, 10), 0, 0);
            // Every row shares one touch listener, so each gets a distinct tag built from its
            // index, such as "s3" for index 3.
            substituteLayout.Tag = "s" + index;
            substituteLayout.SetOnTouchListener(matchLineUpWidget);

            var shirtLayout = new FrameLayout(activity);
            var shirtLayoutParams = new LinearLayout.LayoutParams(CustomAndroidUtils.PxFromDp(activity, iconWidth), CustomAndroidUtils.PxFromDp(activity, iconHeight));
            shirtLayoutParams.SetMargins(0, 0, CustomAndroidUtils.PxFromDp(activity, 5), 0);
            shirtLayout.LayoutParameters = shirtLayoutParams;

            var numberText = new TextView(activity) { Text = string.Empty + sub.Number, Gravity = GravityFlags.Center };
            numberText.SetTextColor(Color.ParseColor("#4183bb"));
            numberText.SetTextSize(ComplexUnitType.Dip, 8);

            var shirtImage = new ImageView(activity);
            shirtImage.SetScaleType(ImageView.ScaleType.FitXy);
            // The number is added after the image, so in the FrameLayout it draws on top of the
            // shirt.
            shirtLayout.AddView(shirtImage);
            shirtLayout.AddView(numberText);

            var options = new BitmapFactory.Options { InPreferredConfig = Bitmap.Config.Rgb565 };
            using (var bitmap = BitmapFactory.DecodeResource(activity.Resources, Resource.Drawable.shirt, options))
            {
                shirtImage.SetImageBitmap(bitmap);
            }

            var nameText = new TextView(activity) { Text = sub.Name };
            if (Session.Instance.IsTablet)
            {
                nameText.SetTextSize(ComplexUnitType.Dip, 14);
            }
            else
            {
                nameText.SetTextSize(ComplexUnitType.Dip, 12);
            }
            nameText.SetTextColor(Color.ParseColor("#99c54f"));
            // Phones centre the name vertically, while tablets allow it to wrap onto at most two
            // lines.
            if (!Session.Instance.IsTablet)
            {
                nameText.Gravity = GravityFlags.CenterVertical;
            }
            else
            {
                nameText.SetMaxLines(2);
            }
            var nameLayoutParams = new FrameLayout.LayoutParams(FrameLayout.LayoutParams.MatchParent, FrameLayout.LayoutParams.MatchParent)
            {
                Gravity = GravityFlags.CenterVertical
            };
            nameText.LayoutParameters = nameLayoutParams;

            substituteLayout.AddView(shirtLayout);
            substituteLayout.AddView(nameText);
            return substituteLayout;
        }
    }
}
