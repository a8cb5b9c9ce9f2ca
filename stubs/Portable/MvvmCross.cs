// Stand-in for MvvmCross 3's Cirrious.MvvmCross core (no registry serves it): application,
// view models, bundles, requests, commands and the view dispatcher, written from the project's calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Input;
using Cirrious.CrossCore;
using Cirrious.CrossCore.IoC;

namespace Cirrious.CrossCore.Core
{
    public interface IMvxMainThreadDispatcher
    {
        bool RequestMainThreadAction(Action action);
    }
}

namespace Cirrious.MvvmCross.ViewModels
{
    public interface IMvxBundle
    {
        IDictionary<string, string> Data { get; }
    }

    public class MvxBundle : IMvxBundle
    {
        public MvxBundle() : this(new Dictionary<string, string>()) { }

        public MvxBundle(IDictionary<string, string> data) { Data = data; }

        public IDictionary<string, string> Data { get; private set; }
    }

    public class MvxViewModelRequest
    {
        public MvxViewModelRequest(Type viewModelType, IMvxBundle parameterBundle)
        {
            ViewModelType = viewModelType;
            ParameterValues = parameterBundle?.Data ?? new Dictionary<string, string>();
        }

        public Type ViewModelType { get; set; }

        public IDictionary<string, string> ParameterValues { get; set; }
    }

    public abstract class MvxPresentationHint { }

    public class MvxClosePresentationHint : MvxPresentationHint
    {
        public MvxClosePresentationHint(IMvxViewModel viewModelToClose) { ViewModelToClose = viewModelToClose; }

        public IMvxViewModel ViewModelToClose { get; private set; }
    }

    public interface IMvxViewModel
    {
        void Init(IMvxBundle parameters);
    }

    public abstract class MvxNotifyPropertyChanged : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// This stub raises the event at once on the calling thread, whereas MvvmCross by default
        /// marshals property change notifications to the main thread.
        /// </summary>
        public void RaisePropertyChanged(string whichProperty)
            => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(whichProperty));

        public void RaisePropertyChanged<T>(Expression<Func<T>> property)
            => RaisePropertyChanged(((MemberExpression)property.Body).Member.Name);
    }

    public abstract class MvxViewModel : MvxNotifyPropertyChanged, IMvxViewModel
    {
        public void Init(IMvxBundle parameters) => InitFromBundle(parameters);

        protected virtual void InitFromBundle(IMvxBundle parameters) { }

        protected bool ShowViewModel<TViewModel>(IMvxBundle parameterBundle = null) where TViewModel : IMvxViewModel
            => Mvx.Resolve<Views.IMvxViewDispatcher>().ShowViewModel(new MvxViewModelRequest(typeof(TViewModel), parameterBundle));

        protected bool Close(IMvxViewModel viewModel)
            => Mvx.Resolve<Views.IMvxViewDispatcher>().ChangePresentation(new MvxClosePresentationHint(viewModel));
    }

    /// <summary>Constructs a view model through the IoC container and hands it the request's parameters.</summary>
    public class MvxViewModelLoader
    {
        public IMvxViewModel LoadViewModel(MvxViewModelRequest request)
        {
            var viewModel = (IMvxViewModel)Mvx.IocConstruct(request.ViewModelType);
            // This stub runs only Init with the bundle, whereas MvvmCross also calls the view
            // model's Init methods by reflection with the named parameter values and then calls
            // its Start method.
            viewModel.Init(new MvxBundle(request.ParameterValues));
            return viewModel;
        }
    }

    public interface IMvxApplication
    {
        void Initialize();
    }

    public interface IMvxAppStart
    {
        void Start(object hint = null);
    }

    public class MvxAppStart<TViewModel> : IMvxAppStart where TViewModel : IMvxViewModel
    {
        public void Start(object hint = null)
            => Mvx.Resolve<Views.IMvxViewDispatcher>().ShowViewModel(new MvxViewModelRequest(typeof(TViewModel), null));
    }

    public abstract class MvxApplication : IMvxApplication
    {
        public virtual void Initialize() { }

        /// <summary>Every concrete class of the app's assembly that has a public constructor, internal ones included.</summary>
        protected IEnumerable<Type> CreatableTypes()
            => GetType().Assembly.GetTypes().Where(t => t.IsClass && !t.IsAbstract && t.GetConstructors().Any());

        protected void RegisterAppStart<TViewModel>() where TViewModel : IMvxViewModel
            => Mvx.RegisterSingleton<IMvxAppStart>(new MvxAppStart<TViewModel>());
    }

    public interface IMvxCommand : ICommand
    {
        void RaiseCanExecuteChanged();
    }

    public class MvxCommand<T> : IMvxCommand
    {
        private readonly Action<T> _execute;
        private readonly Func<T, bool> _canExecute;

        public MvxCommand(Action<T> execute, Func<T, bool> canExecute = null)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter) => _canExecute == null || _canExecute(parameter == null ? default(T) : (T)parameter);

        public void Execute(object parameter)
        {
            if (CanExecute(parameter))
                _execute(parameter == null ? default(T) : (T)parameter);
        }

        public void RaiseCanExecuteChanged() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);
    }

    public class MvxCommand : MvxCommand<object>
    {
        public MvxCommand(Action execute, Func<bool> canExecute = null)
            : base(_ => execute(), canExecute == null ? (Func<object, bool>)null : _ => canExecute()) { }

        public void Execute() => Execute(null);
    }
}

namespace Cirrious.MvvmCross.Views
{
    using Cirrious.MvvmCross.ViewModels;

    public interface IMvxViewDispatcher : Cirrious.CrossCore.Core.IMvxMainThreadDispatcher
    {
        bool ShowViewModel(MvxViewModelRequest request);
        bool ChangePresentation(MvxPresentationHint hint);
    }

    public interface IMvxView
    {
        IMvxViewModel ViewModel { get; set; }
    }
}
