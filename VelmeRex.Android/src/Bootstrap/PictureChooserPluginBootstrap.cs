/*
 * Lets MvvmCross setup load the PictureChooser plugin through its PluginLoader.
 */
using Cirrious.CrossCore.Plugins;
using Cirrious.MvvmCross.Plugins.PictureChooser;

namespace VelmeRex.Android.Bootstrap
{
    public class PictureChooserPluginBootstrap : MvxPluginBootstrapAction<PluginLoader>
    {
    }
}
