/*
 * Backs the main settings screen. The constructor resolves the text service, fills the page title
 * and three bindable labels with localized strings, and then reports a "Settings" view to the
 * native resolver service. The text service must be assigned before LoadText runs, because
 * LoadText reads it. When a row is picked, NavigateToDetailViewModel passes that row's section and
 * row numbers as strings to SettingsDetailViewModel.
 */
using System.Collections.Generic;
using VelmeRex.Core.ViewModels;
using VelmeRex.Core.Models;
using System;
using VelmeRex.Core.Services.TextService;
using VelmeRex.Core.ViewModels.Base;
using Cirrious.MvvmCross.ViewModels;
using Cirrious.CrossCore;
using VelmeRex.Core.Services.NativeResolver;
using VelmeRex.Core.Infrastructure;

namespace VelmeRex.Core.ViewModels.Settings
{
    [RequestedPresentation(Section = Section.Main, PresentationType = PresentationType.Stack)]
    public class SettingsMainViewModel : BaseViewModel
    {
        #pragma warning disable
        private readonly ITextService _textService;
        #pragma warning restore

        //PUBLIC METHODS

        public SettingsMainViewModel()
        {
            // Resolved first because LoadText on the next line calls through this field.
            _textService = Mvx.Resolve<ITextService> ();
            LoadText ();
            TrackView ();
        }

        public string TeamText {
            get { return _teamText; }
            set {
                // Ordinal comparison means an unchanged value, including null set to null, returns
                // early and raises no PropertyChanged.
                if (string.Equals (_teamText, value, StringComparison.Ordinal)) return;
                _teamText = value;
                RaisePropertyChanged ("TeamText");
            }
        } private string _teamText;

        public string InfoText {
            get { return _infoText; }
            set {
                if (string.Equals (_infoText, value, StringComparison.Ordinal)) return;
                _infoText = value;
                RaisePropertyChanged ("InfoText");
            }
        } private string _infoText;

        public string TestText {
            get { return _testText; }
            set {
                if (string.Equals (_testText, value, StringComparison.Ordinal)) return;
                _testText = value;
                RaisePropertyChanged ("TestText");
            }
        } private string _testText;

        /// <summary>
        /// Runs on every construction of this view model, so each new instance reports one view.
        /// </summary>
        private void TrackView(){
            Mvx.Resolve<INativeResolverService>().TrackView("Settings");
        }

        private void LoadText()
        {
            // The lookup keys are used as written, and each result goes through a property setter
            // so bound views are notified.
            Title = _textService.GetLocalizedText ("Settings");
            TeamText = _textService.GetLocalizedText ("Team");
            InfoText = _textService.GetLocalizedText ("Info");
            TestText = _textService.GetLocalizedText ("TestOptions");
        }

        public void NavigateToDetailViewModel(int section, int row)
        {
            var bundle = new MvxBundle ();
            // Bundle values are strings, so concatenating with an empty string converts the ints.
            // For example, section 2 and row 5 become "2" and "5".
            bundle.Data.Add ("section", string.Empty+section);
            bundle.Data.Add ("row", string.Empty+row);
            // A fresh bundle is built on each call, so the two keys are never already present when
            // added.
            ShowViewModel<SettingsDetailViewModel> (bundle);
        }

    }
}
