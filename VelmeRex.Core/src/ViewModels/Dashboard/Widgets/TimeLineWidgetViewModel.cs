/*
 * Dashboard widget view model that shows a fixed set of match events. LoadData builds the list on
 * a thread-pool task and publishes it through the Events setter, which raises a change
 * notification only when a different list instance is assigned.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Cirrious.MvvmCross.ViewModels;
using VelmeRex.Core.Models;
using VelmeRex.Core.ViewModels.Base;

namespace VelmeRex.Core.ViewModels.Dashboard.Widgets
{
    public class TimeLineWidgetViewModel : MvxViewModel, IWidgetViewModel
    {
        private List<MatchEvent> _events;
        public List<MatchEvent> Events { get { return _events; } set { if (_events == value) return; _events = value; RaisePropertyChanged("Events"); } }

        public TimeLineWidgetViewModel()
        {
            
        }

        public async Task LoadData()
        {
            await Task.Run(() => GenerateData());
        }

        private void GenerateData()
        {
            // The events are hard-coded and not in minute order: minute 1 and 36 come after later
            // minutes, so any ordering is left to whatever displays Events.
            var events = new List<MatchEvent>();

            events.Add(new MatchEvent { Minute = 12, Type = MatchEventType.GoalAhead });
            events.Add(new MatchEvent { Minute = 24, Type = MatchEventType.GoalAhead });
            events.Add(new MatchEvent { Minute = 42, Type = MatchEventType.GoalAhead });
            events.Add(new MatchEvent { Minute = 60, Type = MatchEventType.GoalAgainst });
            events.Add(new MatchEvent { Minute = 1, Type = MatchEventType.FirstHalfStarted });
            events.Add(new MatchEvent { Minute = 36, Type = MatchEventType.SecondHalfStarted });
            events.Add(new MatchEvent { Minute = 70, Type = MatchEventType.MatchEnded });

            // Assigning through the property, not the field, is what raises the Events
            // notification. This runs on the Task.Run thread, and each call builds a new list, so
            // the setter's reference check never skips it.
            Events = events;
        }
    }
}
