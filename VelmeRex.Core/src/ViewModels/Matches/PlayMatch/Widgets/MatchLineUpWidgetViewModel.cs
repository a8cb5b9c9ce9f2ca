/*
 * Shows and edits the line-up for one match. The constructor gets its services from the Mvx
 * container and loads the labels. LoadData then reads the team and the match formation and splits
 * the match players into the pitch line-up and the substitutes. A stored line-up is reused when
 * its size equals the team size; otherwise the formation service builds a new one, position by
 * position. While the widget is registered for messages, formation changes from the selection
 * screen update the match. SwapPlayers moves players between slots in place, and Save writes the
 * match and its line-up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Cirrious.CrossCore;
using Cirrious.CrossCore.Plugins;
using Cirrious.MvvmCross.ViewModels;
using VelmeRex.Core.Messages;
using VelmeRex.Core.Models;
using VelmeRex.Core.Services.FormationService;
using VelmeRex.Core.Services.MatchPlayService;
using VelmeRex.Core.Services.MatchService;
using Cirrious.MvvmCross.Plugins.Messenger;
using VelmeRex.Core.Services.NativeResolver;
using VelmeRex.Core.Services.TeamService;
using VelmeRex.Core.Services.TextService;
using VelmeRex.Core.ViewModels.Base;

namespace VelmeRex.Core.ViewModels.Matches.PlayMatch.Widgets
{
    public class MatchLineUpWidgetViewModel : MvxViewModel, IWidgetViewModel
    {
        private readonly IFormationService _formationService;
        private readonly IMatchPlayService _matchPlayService;
        private readonly IMatchService _matchService;
        private readonly IMvxMessenger _messenger;
        private readonly ITeamService _teamService;
        private readonly ITextService _textService;

        /// <summary>
        /// Stays null until RegisterForMessages runs; UnregisterForMessages uses it to end the
        /// subscription.
        /// </summary>
        private MvxSubscriptionToken _matchFormationToken;

        /// <summary>
        /// Services come from the Mvx IoC container, so they must be registered before this widget
        /// is built. LoadText runs here, so the labels exist before LoadData is called.
        /// </summary>
        public MatchLineUpWidgetViewModel()
        {
            _teamService = Mvx.Resolve<ITeamService>();
            _matchService = Mvx.Resolve<IMatchService>();
            _matchPlayService = Mvx.Resolve<IMatchPlayService>();
            _textService = Mvx.Resolve<ITextService>();
            _formationService = Mvx.Resolve<IFormationService>();
            _messenger = Mvx.Resolve<IMvxMessenger>();

            FormationCommand = new MvxCommand(OnFormationCommand);
            
            LoadText();
        }

        private bool _enoughPlayers;
        public bool EnoughPlayers
        {
            get { return _enoughPlayers; }
            set
            {
                if (_enoughPlayers == value)
                    return;

                _enoughPlayers = value;
                RaisePropertyChanged("EnoughPlayers");
            }
        }

        private Models.Match _match;
        public Models.Match Match
        {
            get { return _match; }
            set
            {
                // This is a reference check. Changing fields on the same Match instance, as
                // OnFormationAction does with FormationId, raises no Match notification.
                if (_match == value)
                    return;

                _match = value;
                RaisePropertyChanged("Match");
            }
        }

        private Models.Team _team;
        public Models.Team Team
        {
            get { return _team; }
            set
            {
                if (_team == value)
                    return;

                _team = value;
                RaisePropertyChanged("Team");
            }
        }

        private IMvxCommand _formationCommand;
        public IMvxCommand FormationCommand
        {
            get { return _formationCommand; }
            set
            {
                if (_formationCommand == value)
                    return;

                _formationCommand = value;
                RaisePropertyChanged("FormationCommand");
            }
        }

        private Formation _selectedFormation;

        public Formation SelectedFormation
        {
            get { return _selectedFormation; }
            set
            {
                if (_selectedFormation == value)
                    return;
                _selectedFormation = value;
                RaisePropertyChanged("SelectedFormation");
                
            }
        }

        private IList<Formation> _formations;
        public IList<Formation> Formations
        {
            get { return _formations; }
            set
            {
                if (_formations == value)
                    return;

                _formations = value;
                RaisePropertyChanged("Formations");
            }
        }

        private string _formationText;
        public string FormationText
        {
            get { return _formationText; }
            set
            {
                // Equal text is ignored under invariant-culture comparison, so reloading the same
                // label raises no notification.
                if (String.Equals(_formationText, value, StringComparison.InvariantCulture))
                    return;

                _formationText = value;
                RaisePropertyChanged("FormationText");
            }
        }

        private string _substitutesText;
        public string SubstitutesText
        {
            get { return _substitutesText; }
            set
            {
                if (String.Equals(_substitutesText, value, StringComparison.InvariantCulture))
                    return;

                _substitutesText = value;
                RaisePropertyChanged("SubstitutesText");
            }
        }

        private string _notEnoughPlayersText;
        public string NotEnoughPlayersText
        {
            get { return _notEnoughPlayersText; }
            set
            {
                if (String.Equals(_notEnoughPlayersText, value, StringComparison.InvariantCulture))
                    return;

                _notEnoughPlayersText = value;
                RaisePropertyChanged("NotEnoughPlayersText");
            }
        }

        private List<Player> _linedUp;
        public List<Player> LinedUp
        {
            get { return _linedUp; }
            set
            {
                // SwapPlayers changes this list in place, so swaps never pass through this setter
                // and raise no LinedUp notification.
                if( _linedUp == value )
                    return;

                _linedUp = value;
                RaisePropertyChanged("LinedUp");
            }
        }

        private List<Player> _substitutes;
        public List<Player> Substitutes
        {
            get { return _substitutes; }
            set
            {
                if( _substitutes == value )
                    return;

                _substitutes = value;
                RaisePropertyChanged("Substitutes");
            }
        }

        /// <summary>
        /// Match must be set before this call, because both the formation lookup and PlacePlayers
        /// read it. Team is loaded first because PlacePlayers reads Team.NrOfPlayers.
        /// </summary>
        public async Task LoadData()
        {
            // get team and nr of players 
            Team = _teamService.GetTeam();

            // get match formation 
            SelectedFormation = _formationService.GetFormationForMatch(Match);

            // place players
            PlacePlayers();
        }

        private void LoadText()
        {
            // Only the formation label is uppercased, using the current culture's casing rules.
            FormationText = _textService.GetLocalizedText("Formation").ToUpper();
            SubstitutesText = _textService.GetLocalizedText("Substitutes");
            NotEnoughPlayersText = _textService.GetLocalizedText("LineUpNotEnoughPlayers");
        }

        private void OnFormationCommand()
        {
            var bundle = new MvxBundle();
            // Passes the team size to the selection screen as text under key "nr"; for example, 11
            // becomes "11".
            bundle.Data.Add("nr", String.Empty + Team.NrOfPlayers);
            ShowViewModel<MatchSelectFormationViewModel>(bundle);
        }

        public void RegisterForMessages()
        {
            if (_messenger == null)
                return;

            // Handled on the main thread, so OnFormationAction can change bound properties
            // directly.
            _matchFormationToken = _messenger.SubscribeOnMainThread<MatchFormationChangesMessage>(OnFormationAction);
        }

        public void UnregisterForMessages()
        {
            if (_messenger == null)
                return;

            // The token is null if RegisterForMessages was never called, and then there is nothing
            // to unsubscribe.
            if (_matchFormationToken != null)
            {
                _messenger.Unsubscribe<MatchFormationChangesMessage>(_matchFormationToken);
                _matchFormationToken.Dispose();
            }
        }

        private void OnFormationAction(MatchFormationChangesMessage message)
        {
            // Publishing before the assignment lets OldFormation carry the formation that was
            // active until now.
            _messenger.Publish(new PlayMatchChangedFormationMessage(){OldFormation = SelectedFormation, NewFormation = message.Formation});
            SelectedFormation = message.Formation;
            // The new index is stored only on the in-memory Match; it reaches storage when Save
            // calls SaveMatch.
            Match.FormationId = message.Index;
        }

        private void PlacePlayers()
        {
            // Get match players
            var matchPlayers = _matchPlayService.GetMatchPlayers(Match);

            // Only Base and Sub players are counted or placed; players with any other status are
            // left out of both lists.
            var matchPlayersBase = matchPlayers.Where(x => x.MatchPlayerStatus == MatchPlayerStatus.Base).ToList();
            var matchPlayersSub = matchPlayers.Where(x => x.MatchPlayerStatus == MatchPlayerStatus.Sub).ToList();

            var linedUp = new List<Player>();

            // A fresh list each run, so substitutes from a previous load never carry over.
            Substitutes = new List<Player>();

            // check if match has enough players
            EnoughPlayers = (matchPlayersBase.Count + matchPlayersSub.Count) >= Team.NrOfPlayers;
            // Example: NrOfPlayers 11 with 7 Base and 3 Sub players gives 10 < 11. Preparation is
            // marked complete, and LinedUp keeps whatever value it had before.
            if (!EnoughPlayers)
            {
                _matchPlayService.MarkMatchPreparationComplete(Match);
                return;
            }

            // The stored line-up is compared by count with the team size in the check below.
            var matchLinedUpPlayers = _matchPlayService.GetLinedUpPlayers(Match);
            // Reuses a saved line-up only when it has exactly NrOfPlayers entries. A shorter, longer
            // (the team size was reduced) or empty saved list falls through and the line-up is
            // rebuilt from the formation.
            if (matchLinedUpPlayers.Count == Team.NrOfPlayers)
            {
                var linedUpIds = new List<int>();
                // Each stored slot keeps its position. A player still Base or Sub stays in it; a
                // null entry, or a player no longer in the match or with another status, becomes a
                // null placeholder. This keeps linedUp the same length as the stored list.
                foreach (var player in matchLinedUpPlayers)
                {
                    bool found = false;
                    if (player != null)
                    {
                        var playerId = player.Id;
                        // If several match players share the id, the first one decides the status.
                        var matchPlayer = matchPlayers.Where(x => x.PlayerId == playerId).ToArray();
                        if (matchPlayer.Any())
                        {
                            var status = matchPlayer.First().MatchPlayerStatus;
                            if (status == MatchPlayerStatus.Base || status == MatchPlayerStatus.Sub)
                            {
                                linedUp.Add(player);
                                linedUpIds.Add(player.Id);
                                found = true;
                            }
                        }
                    }

                    if (!found)
                        linedUp.Add(null);

                }
                // Eligible players not already lined up become substitutes, in the order
                // matchPlayers returns them.
                foreach (var item in matchPlayers)
                {
                    if (!linedUpIds.Contains(item.PlayerId))
                    {
                        if (item.MatchPlayerStatus == MatchPlayerStatus.Base || item.MatchPlayerStatus == MatchPlayerStatus.Sub)
                            Substitutes.Add(item.Player);
                    }
                }

                // Null slots are filled from the front of Substitutes. Example: slots 3 and 7 are
                // null and the substitutes are [A, B, C]; afterwards slot 3 = A, slot 7 = B and
                // the substitutes are [C].
                for( int i=0; i < linedUp.Count; i++ )
                {
                    if( linedUp[i] == null )
                    {
                        linedUp[i] = Substitutes[0];
                        Substitutes.RemoveAt(0);
                    }
                }

                // Stored again, so the repaired line-up replaces the one read above.
                _matchPlayService.SaveLinedUpPlayers(linedUp, Match);

                LinedUp = linedUp;
            }
            else
            {
                //1. place goalie
                _formationService.PlaceGoalie(ref linedUp, ref matchPlayersBase, ref matchPlayersSub);

                //2. place defenders
                _formationService.PlaceDefenders(ref linedUp, ref matchPlayersBase, ref matchPlayersSub, SelectedFormation);

                //3. place midfielders
                _formationService.PlaceMidfielders(ref linedUp, ref matchPlayersBase, ref matchPlayersSub, SelectedFormation);

                //4. place strikers
                _formationService.PlaceStrikers(ref linedUp, ref matchPlayersBase, ref matchPlayersSub, SelectedFormation);

                // Whatever is left in the two lists after the four Place calls, which take them by
                // ref, becomes the substitutes.
                foreach (var item in matchPlayersBase)
                {
                    Substitutes.Add(item.Player);
                }
                foreach (var item in matchPlayersSub)
                {
                    Substitutes.Add(item.Player);
                }
                // Substitutes are sorted by name only on this path; the reuse path keeps the
                // match-player order.
                Substitutes = Substitutes.OrderBy(x => x.Name).ToList();

                LinedUp = linedUp;
            }
        }

        /// <summary>
        /// toSubs swaps line-up slot oldPlayerIndex with substitute newPlayerIndex. Otherwise,
        /// isSub false swaps two line-up slots, and isSub true swaps substitute oldPlayerIndex with
        /// line-up slot newPlayerIndex.
        /// </summary>
        public void SwapPlayers(bool isSub, bool toSubs, int oldPlayerIndex, int newPlayerIndex)
        {
            var message = new PlayMatchSubMessage();

            // The tracking event is sent before any swap, for every call.
            Mvx.Resolve<INativeResolverService>().TrackEvent("MatchActionStep2ChangePlayerPosition", string.Empty);//TrackEvent

            if (toSubs)
            {
                var oldPlayer = LinedUp[oldPlayerIndex];
                // In both publishing branches, OldPlayer is the player entering the line-up and
                // NewPlayer is the one leaving it.
                message.NewPlayer = oldPlayer;
                LinedUp[oldPlayerIndex] = Substitutes[newPlayerIndex];
                message.OldPlayer = Substitutes[newPlayerIndex];
                Substitutes[newPlayerIndex] = oldPlayer;

                _messenger.Publish(message);
            }
            else
            {
                // A swap inside the line-up only changes positions, so the message is filled but
                // never published here.
                if (!isSub)
                {
                    var oldPlayer = LinedUp[oldPlayerIndex];
                    message.NewPlayer = oldPlayer;
                    message.OldPlayer = LinedUp[newPlayerIndex];
                    LinedUp[oldPlayerIndex] = LinedUp[newPlayerIndex];
                    LinedUp[newPlayerIndex] = oldPlayer;
                }
                else
                {
                    var oldPlayer = Substitutes[oldPlayerIndex];
                    message.OldPlayer = oldPlayer;
                    message.NewPlayer = LinedUp[newPlayerIndex];
                    Substitutes[oldPlayerIndex] = LinedUp[newPlayerIndex];
                    LinedUp[newPlayerIndex] = oldPlayer;

                    _messenger.Publish(message);

                }
            }

        }

        /// <summary>
        /// Persists the match, including any FormationId set by OnFormationAction, and then the
        /// current line-up. Swaps made by SwapPlayers are stored only through this call.
        /// </summary>
        public void Save()
        {
            Match.PreparationCompleted = true;
            _matchService.SaveMatch(Match);
            
            _matchPlayService.SaveLinedUpPlayers(LinedUp, Match);
        
        }
    }
}
