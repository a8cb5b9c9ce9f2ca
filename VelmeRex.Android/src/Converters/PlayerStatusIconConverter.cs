/*
 * Maps a player's match status to a circle drawable resource id for MvvmCross data binding, so
 * each status can be shown as an icon.
 */
using System;
using System.Globalization;
using Android.Graphics;
using Cirrious.CrossCore.Converters;
using VelmeRex.Core.Models;

namespace VelmeRex.Android.Converters
{
	/// <summary>
	/// Any status other than Base, NotPresent or Injured shows the off circle.
	/// </summary>
	public class PlayerStatusIconConverter : MvxValueConverter<MatchPlayerStatus, int>
	{
		protected override int Convert(MatchPlayerStatus value, Type targetType, object parameter, CultureInfo culture)
		{
			switch (value)
			{
			case MatchPlayerStatus.Base:
				return Resource.Drawable.circle_on;
			// NotPresent gets the suspended circle rather than the off one, so absent players look
			// different from unlisted statuses.
			case MatchPlayerStatus.NotPresent:
				return Resource.Drawable.circle_suspended;
			case MatchPlayerStatus.Injured:
				return Resource.Drawable.circle_injured;
			default:
				return Resource.Drawable.circle_off;
			}
		}

	}
}
