/*
 * Bootstraps the MvvmCross app: registers every creatable type whose name ends in "Service" as a
 * lazy singleton under its interfaces, copies the device language into the session, makes sure the
 * database tables exist, and picks the first screen from whether a team is stored.
 */
using Cirrious.CrossCore;
using Cirrious.CrossCore.Core;
using Cirrious.CrossCore.IoC;
using Cirrious.MvvmCross.ViewModels;
using VelmeRex.Core.Infrastructure;
using VelmeRex.Core.Services.NativeResolver;
using VelmeRex.Core.Services.TeamService;
using VelmeRex.Core.ViewModels;
using VelmeRex.Core.ViewModels.FirstRun;

namespace VelmeRex.Core
{
    public class App
        : MvxApplication
    {
        public App()
        {
        }

        public override void Initialize()
        {
          CreatableTypes()
              .EndingWith("Service")
              .AsInterfaces()
              .RegisterAsLazySingleton();

          // Resolving works only after the registration above, so service lookups must stay below
          // it.
          var resolver = Mvx.Resolve<INativeResolverService>();
          Session.Instance.Language = resolver.GetLanguage();

          DatabaseHelper.Instance.InitTables();
          ITeamService teamService = Mvx.Resolve<ITeamService>();
          Models.Team t = teamService.GetTeam();
          if (t == null)
          {
            RegisterAppStart<FirstRunStep1ViewModel>();
          }
          else
          {
            // Session temperature unit is only restored when a team exists; on first run the
            // wizard's last step sets it.
            Session.Instance.TemperatureUnit = t.TemperatureUnit;
            RegisterAppStart<MainViewModel>();
          }
        }
    }
}
