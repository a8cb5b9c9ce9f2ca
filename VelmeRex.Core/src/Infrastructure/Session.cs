/*
 * Keeps app-wide state in one shared Session object: device language, tablet and platform flags,
 * temperature unit, the setup wizard's container, and cached team and app names read lazily from
 * services. The first access to Instance also starts loading the toast icon.
 */
using System;
using System.Drawing;
using Cirrious.CrossCore;
using VelmeRex.Core.Models;
using VelmeRex.Core.Services.NativeResolver;
using VelmeRex.Core.Services.TeamService;
using Splat;

namespace VelmeRex.Core.Infrastructure
{
  public class Session
  {
    private static Session _instance;

    public static Session Instance
    {
      get
      {
        if (_instance != null)
        {
          return _instance;
        }
        _instance = new Session();
        // The icon loads asynchronously without being awaited, so ToastIcon can still be null
        // right after the instance is created.
        _instance.GetToastIcon();
        return _instance;
      }
    }

    public bool IsPresentingModal { get; set; }
    public Language Language { get; set; }
    public bool IsTablet { get; set; }

    private InitialSetupContainer SetupContainer { get; set; }

    public InitialSetupContainer InitialSetupContainer
    {
      get { return SetupContainer ?? (SetupContainer = new InitialSetupContainer()); }
    }

    public IBitmap ToastIcon;

    private async void GetToastIcon()
    {
      ToastIcon = await BitmapLoader.Current.LoadFromResource("dialog_saved.png", null, null);
    }

    private string _teamName;

    public string TeamName
    {
      get
      {
        // A null or empty cached name triggers a fresh read from the team service, so assigning an
        // empty string forces a reload on the next read.
        if (string.IsNullOrEmpty(_teamName))
        {
          ITeamService teamService = Mvx.Resolve<ITeamService>();
          _teamName = teamService.GetTeam().Name;
        }
        return _teamName;
      }
      set
      {
        _teamName = value;
      }
    }

    public TemperatureUnit TemperatureUnit { get; set; }

    public Platform Platform { get; set; }

    /// <summary>
    /// Re-reads the stored team's name even when one is already cached.
    /// </summary>
    public void ReloadTeamName()
    {
      ITeamService teamService = Mvx.Resolve<ITeamService>();
      _teamName = teamService.GetTeam().Name;
    }

    private string _appName;

    public string AppName
    {
      get
      {
        if (string.IsNullOrEmpty(_appName))
        {
          INativeResolverService nativeResolver = Mvx.Resolve<INativeResolverService>();
          _appName = nativeResolver.GetAppName();
        }
        return _appName;
      }
    }

    public void ShowToast(string title, string message)
    {
      INativeResolverService resolver = Mvx.Resolve<INativeResolverService>();
      // Every toast uses the same fixed colour.
      resolver.ShowToast(title, message, Color.FromArgb(255, 180, 77));
    }
  }
}
