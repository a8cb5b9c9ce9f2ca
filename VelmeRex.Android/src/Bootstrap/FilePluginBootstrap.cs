/*
 * Lets MvvmCross setup load the File plugin through its PluginLoader.
 */
using Cirrious.CrossCore.Plugins;
using Cirrious.MvvmCross.Plugins.File;

namespace VelmeRex.Android.Bootstrap
{
    public class FilePluginBootstrap : MvxPluginBootstrapAction<PluginLoader>
    {
    }
}
