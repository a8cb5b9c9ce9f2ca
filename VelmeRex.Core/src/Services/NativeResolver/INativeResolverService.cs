/*
 * Contract for what the shared core needs from the platform: language, database path, temperature
 * scale preference, app name, toasts with a System.Drawing colour, and view and event tracking.
 */
using System.Drawing;
using VelmeRex.Core.Infrastructure;

namespace VelmeRex.Core.Services.NativeResolver
{
    public interface INativeResolverService
    {
        Language GetLanguage();
        string GetDatabasePath();
        bool ShouldUseFahrenheit();
        string GetAppName();
        void ShowToast(string title, string message, Color color);
        void TrackView(string tag);
        void TrackEvent(string tag, string parameters = "");
    }
}
