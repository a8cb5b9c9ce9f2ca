// The start: does what Android does when the app icon is tapped, and no more. It makes the
// application context and has the host start the MainLauncher activity (its create step runs the
// app's Setup and its app start, which shows the first screen), runs the main thread until it is
// idle, then prints the view and view model that came up.
using System;
using System.Linq;
using Android.App;
using Cirrious.MvvmCross.Views;
using VelmeRex.Core.ViewModels.Base;

class Program
{
    static void Main()
    {
        Application.Context = new Application();
        var mainLauncher = typeof(VelmeRex.Android.Setup).Assembly.GetTypes()
            .Single(t => (Attribute.GetCustomAttribute(t, typeof(ActivityAttribute)) as ActivityAttribute)?.MainLauncher == true);
        ActivityHost.Start(Application.Context, new Android.Content.Intent(Application.Context, mainLauncher));
        ActivityHost.RunUntilIdle();

        var view = ActivityHost.Top;
        var viewModel = (view as IMvxView)?.ViewModel;
        Console.WriteLine("View: " + view?.GetType().FullName);
        Console.WriteLine("ViewModel: " + viewModel?.GetType().FullName);
        Console.WriteLine("Title: " + (viewModel as BaseViewModel)?.Title);
    }
}
