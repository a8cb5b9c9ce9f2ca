/*
 * Backs the notes tab of a match being played. It lists the notes stored for one match, adds a
 * note stamped with the current match minute, and deletes a note after the user confirms. Each add
 * or delete writes through the notes service and then reloads the whole list from it, so Notes
 * mirrors what the service returns and is never edited in place. The parent screen must assign
 * Match before LoadData or AddNote run, and it keeps Minute current through UpdateMinute.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using VelmeRex.Core.Infrastructure;
using VelmeRex.Core.Models;
using VelmeRex.Core.Services.Notes;
using VelmeRex.Core.Services.NativeResolver;
using VelmeRex.Core.Services.TextService;
using VelmeRex.Core.ViewModels.Base;
using Acr.UserDialogs;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.ViewModels;

namespace VelmeRex.Core.ViewModels.Matches.PlayMatch.Match
{
    public class PlayMatchNotesViewModel : BaseViewModel
    {
        private readonly INotesService _notesService;
        private readonly ITextService _textService;
        /// <summary>
        /// Replaced as a whole by each reload; this class never adds to or removes from the list
        /// directly.
        /// </summary>
        private List<Note> _notes;
        private VelmeRex.Core.Models.Match _match;
        /// <summary>
        /// True when the loaded list is empty; it pairs with NoNotesText.
        /// </summary>
        private bool _noNotes;

        private string _noNotesText;
        private string _addText;
        private string _noteText;
        private string _noteAdded;
        private string _noteDeleted;
        private string _deleteText;
        private string _deleteNoteText;
        
        private ICommand _deleteCommand;
        /// <summary>
        /// Match minute stamped on each note that AddNote creates. It is set from
        /// PlayMatchViewModel.UpdateMinute and stays 0 until then.
        /// </summary>
        private int _minute;

        /// <summary>
        /// Both services come from the MvvmCross container here, so they must be registered before
        /// this view model is constructed. All user-facing strings are fetched once, at
        /// construction.
        /// </summary>
        public PlayMatchNotesViewModel()
        {
            _textService = Mvx.Resolve<ITextService>();
            _notesService = Mvx.Resolve<INotesService>();

            // The command takes the Note to remove as its parameter and passes it on to
            // OnDeleteCommand.
            DeleteCommand = new MvxCommand<Note>(OnDeleteCommand);

            LoadText();
        }

        public List<Note> Notes
        {
            get { return _notes; }
            set 
            {
                // This compares references, so assigning the same list instance again raises no
                // change notification. Bindings only refresh when a different list object is
                // assigned.
                if (_notes == value)
                {
                    return;
                }
                _notes = value;
                RaisePropertyChanged("Notes");
            }
        }

        public VelmeRex.Core.Models.Match Match
        {
            get { return _match; }
            set 
            {
                if (_match == value)
                {
                    return;
                }
                _match = value;
                RaisePropertyChanged("Match");
            }
        }

        public bool NoNotes
        {
            get { return _noNotes; }
            set 
            {
                if (_noNotes == value)
                {
                    return;
                }
                _noNotes = value;
                RaisePropertyChanged("NoNotes");
            }
        }

        public string NoNotesText
        {
            get { return _noNotesText; }
            set 
            {
                // string.Equals treats two nulls as equal, so setting null on an already-null text
                // raises nothing.
                if (string.Equals(_noNotesText, value))
                {
                    return;
                }
                _noNotesText = value;
                RaisePropertyChanged("NoNotesText");
            }
        }

        public string AddText
        {
            get { return _addText; }
            set 
            {
                if (string.Equals(_addText, value))
                {
                    return;
                }
                _addText = value;
                RaisePropertyChanged("AddText");
            }
        }

        public string NoteText
        {
            get { return _noteText; }
            set 
            {
                if (string.Equals(_noteText, value))
                {
                    return;
                }
                _noteText = value;
                RaisePropertyChanged("NoteText");
            }
        }

        public string NoteAdded
        {
            get { return _noteAdded; }
            set 
            {
                if (string.Equals(_noteAdded, value))
                {
                    return;
                }
                _noteAdded = value;
                RaisePropertyChanged("NoteAdded");
            }
        }

        public string NoteDeleted
        {
            get { return _noteDeleted; }
            set 
            {
                if (string.Equals(_noteDeleted, value))
                {
                    return;
                }
                _noteDeleted = value;
                RaisePropertyChanged("NoteDeleted");
            }
        }

        public string DeleteText
        {
            get { return _deleteText; }
            set 
            {
                if (string.Equals(_deleteText, value))
                {
                    return;
                }
                _deleteText = value;
                RaisePropertyChanged("DeleteText");
            }
        }

        public string DeleteNoteText
        {
            get { return _deleteNoteText; }
            set 
            {
                if (string.Equals(_deleteNoteText, value))
                {
                    return;
                }
                _deleteNoteText = value;
                RaisePropertyChanged("DeleteNoteText");
            }
        }

        public ICommand DeleteCommand
        {
            get { return _deleteCommand; }
            set 
            {
                if (_deleteCommand == value)
                {
                    return;
                }
                _deleteCommand = value;
                RaisePropertyChanged("DeleteCommand");
            }
        }

        public int Minute
        {
            get { return _minute; }
            set 
            {
                if (_minute == value)
                {
                    return;
                }
                _minute = value;
                RaisePropertyChanged("Minute");
            }
        }

        /// <summary>
        /// Each value is looked up by key through the text service; Title is inherited rather than
        /// declared in this class.
        /// </summary>
        private void LoadText()
        {
            AddText = _textService.GetLocalizedText("Add");

            Title = _textService.GetLocalizedText("Notes");
            NoNotesText = _textService.GetLocalizedText("NoNotesYet");
            NoteText = _textService.GetLocalizedText("Note");

            NoteAdded = _textService.GetLocalizedText("NoteAdded");
            NoteDeleted = _textService.GetLocalizedText("NoteDeleted");

            DeleteNoteText = _textService.GetLocalizedText("ConfirmDeleteNote");
            DeleteText = _textService.GetLocalizedText("Delete");
        }

        /// <summary>
        /// Call this after Match is set. NoNotes is derived from the fetched list, and Any needs a
        /// non-null list, so a null result from GetNotes would throw here.
        /// </summary>
        public void LoadData()
        {
            Notes = _notesService.GetNotes(Match);
            NoNotes = !Notes.Any();
        }

        /// <summary>
        /// Deletes only when the user confirms; cancelling leaves the list untouched. The list is
        /// reloaded before NoNotes is recomputed because NoNotes reads the refreshed list. For
        /// example, deleting the only note yields an empty list, so NoNotes becomes true. As an
        /// async void handler, any exception thrown after the await does not reach the command's
        /// caller.
        /// </summary>
        private async void OnDeleteCommand(Note note)
        {
            if (await UserDialogs.Instance.ConfirmAsync(new ConfirmConfig{ Title = DeleteText, Message = DeleteNoteText }))
            {
                _notesService.Delete(note);
                Notes = _notesService.GetNotes(Match);
                // The toast title comes from the Deleted key; its body is the NoteDeleted text
                // loaded at construction.
                Session.Instance.ShowToast(_textService.GetLocalizedText("Deleted"), NoteDeleted);

                Mvx.Resolve<INativeResolverService>().TrackEvent("MatchDeleteNote", string.Empty);
                NoNotes = !Notes.Any();
            }
        }

        /// <summary>
        /// The note is built from the current Minute and Match.Id, so Match must be non-null or
        /// this throws. NoNotes is set to false directly instead of being recomputed, because a
        /// note has just been created.
        /// </summary>
        public void AddNote(string note)
        {
            _notesService.Create(new Note { Minute = Minute, Text = note, MatchId = Match.Id});
			Notes = _notesService.GetNotes(Match);
            NoNotes = false;

            Mvx.Resolve<INativeResolverService>().TrackEvent("MatchAddNote", string.Empty);
            Session.Instance.ShowToast(_textService.GetLocalizedText("Added"), NoteAdded);
        }
    }
}
