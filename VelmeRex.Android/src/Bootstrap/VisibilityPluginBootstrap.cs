/*
 * Lets MvvmCross setup load the Visibility plugin through its PluginLoader.
 */
using Cirrious.CrossCore.Plugins;
using Cirrious.MvvmCross.Plugins.Visibility;

namespace VelmeRex.Android.Bootstrap
{
    public class VisibilityPluginBootstrap : MvxPluginBootstrapAction<PluginLoader>
    {
    }
}
