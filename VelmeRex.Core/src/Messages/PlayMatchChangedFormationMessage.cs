/*
 * Messenger message sent when the formation changes during a played match, carrying both the
 * previous and the newly chosen formation for subscribers.
 */
using Cirrious.MvvmCross.Plugins.Messenger;
using VelmeRex.Core.Models;

namespace VelmeRex.Core.Messages
{
    public class PlayMatchChangedFormationMessage : MvxMessage
    {
        public PlayMatchChangedFormationMessage()
            : base(string.Empty)
        {
        }

        public Formation OldFormation
        {
            get;
            set;
        }

        public Formation NewFormation
        {
            get;
            set;
        }
    }
}
