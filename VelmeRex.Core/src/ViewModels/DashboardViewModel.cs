using Cirrious.MvvmCross.ViewModels;
using VelmeRex.Core.Infrastructure;
using VelmeRex.Core.ViewModels.Base;
using VelmeRex.Core.ViewModels.Dashboard.Widgets;
using System.Collections.Generic;

namespace VelmeRex.Core.ViewModels {

    /// <summary>
    /// The dashboard viewmodel
    /// </summary>
    [RequestedPresentation(Section = Infrastructure.Section.Main, PresentationType = Infrastructure.PresentationType.Stack)]
    public class DashboardViewModel : BaseViewModel
    {
        private readonly Services.TextService.ITextService _textService;

        /// <summary>
        /// Holder for the temp value
        /// </summary>
        private string _temp;

        /// <summary>
        /// List of widget viewmodels
        /// </summary>
        private List<MvxViewModel> _widgets;

        /// <summary>
        /// Initializes a new instance of the <see cref="DashboardViewModel" /> class.
        /// </summary>
        public DashboardViewModel()
        {
            // The text service is resolved from the Mvx container rather than passed in. It must
            // be resolved before LoadText uses it.
            _textService = Cirrious.CrossCore.Mvx.Resolve<Services.TextService.ITextService>();

            LoadText();
            SetWidgets();
        }

        /// <summary>
        /// Gets the temp property.
        /// </summary>
        /// <value>The temp.</value>
        public string Temp
        {
            get { return _temp; }
            set
            {
                if (string.Equals(_temp, value)) return;
                _temp = value;
                RaisePropertyChanged("Temp");
            }
        }

        /// <summary>
        /// Gets the widgets.
        /// </summary>
        /// <value>
        /// The widgets.
        /// </value>
        public List<MvxViewModel> Widgets
        {
            get { return _widgets; }
            set
            {
                if (Equals(_widgets, value)) return;
                _widgets = value;
                RaisePropertyChanged("Widgets");
            }
        }

        /// <summary>
        /// Tracks the view.
        /// </summary>
        public void TrackView()
        {
            // Tracking is a separate public method, not a constructor call, so the view decides
            // when the dashboard counts as shown.
            Cirrious.CrossCore.Mvx.Resolve<Services.NativeResolver.INativeResolverService>().TrackView("DashBoard");
        }

        /// <summary>
        /// Loads the text and sets localized ones and base data ones.
        /// </summary>
        private void LoadText()
        {
            Title = _textService.GetLocalizedText("Home");
        }

        /// <summary>
        /// Navigates to settings view.
        /// </summary>
        /// <param name="onIos">if set to <c>true</c> [on iOS].</param>
        public void NavigateToSettingsView(bool onIos)
        {
            // Platforms other than iOS always open the main settings screen. On iOS, tablets open
            // SettingsViewModel and phones open the main settings screen.
            if (!onIos)
            {
                ShowViewModel<Settings.SettingsMainViewModel>();
                return;
            }

            if (Infrastructure.Session.Instance.IsTablet)
            {
                ShowViewModel<Settings.SettingsViewModel>();
            }
            else
            {
                ShowViewModel<Settings.SettingsMainViewModel>();
            }
        }

        /// <summary>
        /// Sets A list of the different widget viewmodels
        /// </summary>
        private void SetWidgets()
        {
            var widgetsList = new List<MvxViewModel>();

            // List order is the index that LoadWidget receives. Reordering these lines changes
            // which widget each index loads.
            widgetsList.Add(new NextMatchWidgetViewModel());
            widgetsList.Add(new PreviousMatchWidgetViewModel());
            widgetsList.Add(new FeedbackWidgetViewModel());
            widgetsList.Add(new TopScorersWidgetViewModel());

            Widgets = widgetsList;
        }

        /// <summary>
        /// Loads the widget data for widget with selected index.
        /// </summary>
        /// <param name="index">The index.</param>
        public async void LoadWidget(int index)
        {
            // Every entry in Widgets must implement IWidgetViewModel, or the cast throws
            // InvalidCastException. The index must be below Widgets.Count (currently 4).
            await ((IWidgetViewModel)Widgets[index]).LoadData();
        }
    }
}
