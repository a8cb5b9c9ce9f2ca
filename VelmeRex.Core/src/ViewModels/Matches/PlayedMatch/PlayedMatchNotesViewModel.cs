/*
 * Shows the notes saved for one match, with a localized message for when there are none. The
 * constructor sets the title and that message. The caller then sets Match and calls LoadData,
 * which asks the notes service for that match's notes and sets NoNotes from their count.
 */
using System.Collections.Generic;
using Cirrious.CrossCore;
using VelmeRex.Core.Models;
using VelmeRex.Core.Services.Notes;
using VelmeRex.Core.Services.TextService;
using VelmeRex.Core.ViewModels.Base;

namespace VelmeRex.Core.ViewModels.Matches.PlayedMatch
{
    public class PlayedMatchNotesViewModel : BaseViewModel
    {
        private Match _match;
        private List<Note> _notes;
        private string _noNotesText;
        private bool _noNotes;

        public PlayedMatchNotesViewModel()
        {
            var textService = Mvx.Resolve<ITextService>();
            Title = textService.GetLocalizedText("Notes");
            NoNotesText = textService.GetLocalizedText("NoNotesSaved");
        }

        #region MVVM Members

        public Match Match
        {
            get { return _match; }
            set
            {
                // Assigning Match on its own loads nothing; LoadData has to follow.
                if (_match == value) return;
                _match = value;
                RaisePropertyChanged("Match");
            }
        }

        public List<Note> Notes
        {
            get { return _notes; }
            set
            {
                if (_notes == value) return;
                _notes = value;
                RaisePropertyChanged("Notes");
            }
        }

        public string NoNotesText
        {
            get { return _noNotesText; }
            set
            {
                if (string.Equals(_noNotesText, value)) return;
                _noNotesText = value;
                RaisePropertyChanged("NoNotesText");
            }
        }

        public bool NoNotes
        {
            get { return _noNotes; }
            set
            {
                if (_noNotes == value) return;
                _noNotes = value;
                RaisePropertyChanged("NoNotes");
            }
        }
        #endregion MVVM Members

        public void LoadData()
        {
            var service = Mvx.Resolve<INotesService>();
            Notes = service.GetNotes(Match);
            // NoNotes is true only for an empty list, so zero notes shows the NoNotesSaved
            // message. It is set after Notes, so the list is raised first.
            NoNotes = (Notes.Count == 0);
        }
    }
}
