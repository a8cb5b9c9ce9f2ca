/*
 * Loads a player's photo from the MvvmCross file store by player id, and falls back to the bundled
 * jugador_default image when no file exists.
 */
using System;
using System.Globalization;
using Android.App;
using Android.Graphics;
using Cirrious.CrossCore;
using Cirrious.CrossCore.Converters;
using Cirrious.MvvmCross.Plugins.File;
using System.IO;

namespace VelmeRex.Android.Converters
{
	public class PlayerIconConverter : MvxValueConverter<int, Bitmap>
	{
		protected override Bitmap Convert(int value, Type targetType, object parameter, CultureInfo culture)
		{
			var store = Mvx.Resolve<IMvxFileStore>();
			// An id of 7 gives "players/7.jpg" relative to the store. NativePath turns this into
			// the absolute path that BitmapFactory needs.
			var playerFilePath = System.IO.Path.Combine("players", value + ".jpg");

			if (store.Exists(playerFilePath))
			{
				// With InSampleSize 4, the image is decoded at a quarter of its width and height,
				// which is a sixteenth of its pixels.
				var options = new BitmapFactory.Options
				{
					InSampleSize = 4,
					InPreferQualityOverSpeed = false
				};

				return BitmapFactory.DecodeFile(store.NativePath(playerFilePath), options);
            }
            return BitmapFactory.DecodeResource(Application.Context.Resources, Resource.Drawable.jugador_default);
		}
	}
}
