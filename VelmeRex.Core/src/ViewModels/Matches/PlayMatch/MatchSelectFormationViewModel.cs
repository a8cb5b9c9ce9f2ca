/*
 * Lets the user pick a formation for a given number of players and hands the choice to other view
 * models. InitFromBundle reads the "nr" navigation value and fills Formations from the formation
 * service's list for 11, 9, 8, 7 or 6 players. Tapping an item runs OnItemClick. It publishes a
 * MatchFormationChangesMessage through the messenger, carrying the formation and its position in
 * Formations. It then records a tracking view and closes the screen. Subscribers to that message
 * receive the choice.
 */
using System.Collections.Generic;
using System.Windows.Input;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Plugins.Messenger;
using Cirrious.MvvmCross.ViewModels;
using VelmeRex.Core.Infrastructure;
using VelmeRex.Core.Messages;
using VelmeRex.Core.Models;
using VelmeRex.Core.Services.FormationService;
using VelmeRex.Core.Services.NativeResolver;
using VelmeRex.Core.Services.TextService;
using VelmeRex.Core.ViewModels.Base;

namespace VelmeRex.Core.ViewModels.Matches.PlayMatch
{
    [RequestedPresentation(Section = Section.MatchAction, PresentationType = PresentationType.Stack)]
    public class MatchSelectFormationViewModel : BaseViewModel
    {
        private readonly IFormationService _formationService;
        /// <summary>
        /// Messenger that carries the chosen formation to any view model subscribed to
        /// MatchFormationChangesMessage.
        /// </summary>
        private readonly IMvxMessenger _messenger;
        private readonly ITextService _textService;
        private IList<Formation> _formations;
        private ICommand _itemCommand;

        public MatchSelectFormationViewModel()
        {
            this._textService = Mvx.Resolve<ITextService>();
            this._formationService = Mvx.Resolve<IFormationService>();
            this._messenger = Mvx.Resolve<IMvxMessenger>();

            // Typed command, so the bound list passes the tapped Formation to OnItemClick.
            this.ItemCommand = new MvxCommand<Formation>(this.OnItemClick);

            this.LoadText();
            this.TrackView();
        }

        public IList<Formation> Formations
        {
            get { return this._formations; }
            set
            {
                if (this._formations == value)
                {
                    return;
                }
                this._formations = value;
                this.RaisePropertyChanged("Formations");
            }
        }

        public ICommand ItemCommand
        {
            get { return this._itemCommand; }
            set
            {
                if (this._itemCommand == value)
                {
                    return;
                }
                this._itemCommand = value;
                this.RaisePropertyChanged("ItemCommand");
            }
        }

        private void TrackView()
        {
            Mvx.Resolve<INativeResolverService>().TrackView("MatchActionStep2Formation");
        }

        private void LoadText()
        {
            this.Title = this._textService.GetLocalizedText("Formation");
        }


        private void OnItemClick(Formation formation)
        {
            var items = new Dictionary<string, string>();
            items.Add("New", "" + formation.Name);
            items.Add("NewId", "" + formation);

            // IndexOf uses the list's equality; a formation taken from Formations yields its
            // position, for example 0 for the first, and one not in the list yields -1.
            this._messenger.Publish(new MatchFormationChangesMessage(formation, this.Formations.IndexOf(formation)));
            // Records the change as a view name through TrackView rather than through TrackEvent.
            Mvx.Resolve<INativeResolverService>().TrackView("MatchActionStep2ChangeFormation");
            this.Close(this);
        }

        protected override void InitFromBundle(IMvxBundle parameters)
        {
            base.InitFromBundle(parameters);
            // Without an "nr" key, Formations stays null.
            if (parameters.Data.ContainsKey("nr"))
            {
                switch (System.Convert.ToInt32(parameters.Data["nr"]))
                {
                    // Only these five counts are handled. Another value, such as 10, matches no
                    // case and leaves Formations unchanged.
                    case 11:
                        this.Formations = this._formationService.GetElevenPlayersFormations();
                        break;
                    case 9:
                        this.Formations = this._formationService.GetNinePlayersFormations();
                        break;
                    case 8:
                        this.Formations = this._formationService.GetEightPlayersFormations();
                        break;
                    case 7:
                        this.Formations = this._formationService.GetSevenPlayersFormations();
                        break;
                    case 6:
                        this.Formations = this._formationService.GetSixPlayersFormations();
                        break;
                }

            }
        }
    }
}
