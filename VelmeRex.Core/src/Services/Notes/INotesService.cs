using System.Collections.Generic;
using VelmeRex.Core.Models;

namespace VelmeRex.Core.Services.Notes
{
    /// <summary>
    /// Contract for listing a match's notes and creating or deleting a note.
    /// </summary>
    public interface INotesService
    {
        List<Note> GetNotes(Match match);
        Note Create(Note note);
        void Delete(Note note);
    }
}
