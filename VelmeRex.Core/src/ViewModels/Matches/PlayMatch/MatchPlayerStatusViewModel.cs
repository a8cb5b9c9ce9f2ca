/*
 * Offers a list of four player statuses for one match player and applies the one the user picks.
 * The constructor builds the localized options and title and records a view. InitFromBundle then
 * looks up the player from the "id" navigation value. Picking an option through ItemCommand writes
 * the chosen status onto that player and saves it through the match play service. It then records
 * an event and closes the screen, so a pick relies on InitFromBundle having found a player first.
 */
using System.Collections.Generic;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.ViewModels;
using VelmeRex.Core.Infrastructure;
using VelmeRex.Core.Models;
using VelmeRex.Core.Services.MatchPlayService;
using VelmeRex.Core.Services.NativeResolver;
using VelmeRex.Core.Services.TextService;
using VelmeRex.Core.ViewModels.Base;

namespace VelmeRex.Core.ViewModels.Matches.PlayMatch
{
    [RequestedPresentation(Section = Section.MatchAction, PresentationType = PresentationType.Stack)]
    public class MatchPlayerStatusViewModel : BaseViewModel
    {
        private readonly IMatchPlayService _matchPlayService;
        private readonly ITextService _textService;
        /// <summary>
        /// Backing list for Options, filled once by LoadData in the constructor.
        /// </summary>
        private List<PlayerStatusOption> _options;
        private IMvxCommand _itemCommand;
        /// <summary>
        /// Player whose status is changed; it is set only in InitFromBundle when the bundle holds
        /// "id", and OnItemSelect reads it.
        /// </summary>
        private MatchPlayer _matchPlayer;

        public MatchPlayerStatusViewModel()
        {
            this._matchPlayService = Mvx.Resolve<IMatchPlayService>();
            this._textService = Mvx.Resolve<ITextService>();
            // Typed command, so the bound list passes the tapped PlayerStatusOption straight to
            // OnItemSelect.
            this.ItemCommand = new MvxCommand<PlayerStatusOption>(this.OnItemSelect);

            this.LoadText();
            this.LoadData();
            this.TrackView();
        }

        public List<PlayerStatusOption> Options
        {
            get { return this._options; }
            set
            {
                // Reference comparison: assigning the same list instance raises no change event,
                // so changing the current list in place does not notify the view.
                if (this._options == value)
                {
                    return;
                }
                this._options = value;
                this.RaisePropertyChanged("Options");
            }
        }

        public IMvxCommand ItemCommand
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
            Mvx.Resolve<INativeResolverService>().TrackView("MatchActionStep1Status");
        }

        private void LoadData()
        {
            // The order of the adds is the display order: Base, NotPresent, Injured, Sub; each
            // Name comes from the text service by its key.
            var options = new List<PlayerStatusOption>();
            options.Add(new PlayerStatusOption()
            {
                MatchPlayerStatus = MatchPlayerStatus.Base,
                Name = this._textService.GetLocalizedText("PlayerStatusBase")
            });
            options.Add(new PlayerStatusOption()
            {
                MatchPlayerStatus = MatchPlayerStatus.NotPresent,
                Name = this._textService.GetLocalizedText("PlayerStatsNotPresent")
            });
            options.Add(new PlayerStatusOption()
            {
                MatchPlayerStatus = MatchPlayerStatus.Injured,
                Name = this._textService.GetLocalizedText("PlayerStatsInjured")
            });
            options.Add(new PlayerStatusOption()
            {
                MatchPlayerStatus = MatchPlayerStatus.Sub,
                Name = this._textService.GetLocalizedText("PlayerStatusSub")
            });
            this.Options = options;
        }

        protected override void InitFromBundle(IMvxBundle parameters)
        {
            base.InitFromBundle(parameters);

            if (parameters.Data.ContainsKey("id"))
            {
                // Bundle values are strings; Convert.ToInt32 turns "12" into 12 and throws on
                // non-numeric text. Without an "id" key the player stays null.
                this._matchPlayer = this._matchPlayService.GetMatchPlayer(System.Convert.ToInt32(parameters.Data["id"]));
            }
        }

        private void OnItemSelect(PlayerStatusOption option)
        {
            var items = new Dictionary<string, string>();
            items.Add("Old", "" + this._matchPlayer.MatchPlayerStatus);
            items.Add("New", "" + option.MatchPlayerStatus);


            // The status is changed on the loaded player object before UpdateMatchPlayer persists
            // it, and the screen closes only after the save call returns.
            this._matchPlayer.MatchPlayerStatus = option.MatchPlayerStatus;
            this._matchPlayService.UpdateMatchPlayer(this._matchPlayer);
            Mvx.Resolve<INativeResolverService>().TrackEvent("PlayerListChangeStatus", string.Empty);
            this.Close(this);
        }

        private void LoadText()
        {
            this.Title = this._textService.GetLocalizedText("Status");
        }
    }

    /// <summary>
    /// Pairs a status value with its display name for one row of the option list.
    /// </summary>
    public class PlayerStatusOption
    {
        public PlayerStatusOption()
        {
        }

        public MatchPlayerStatus MatchPlayerStatus { get; set; }
        public string Name { get; set; }
    }
}
