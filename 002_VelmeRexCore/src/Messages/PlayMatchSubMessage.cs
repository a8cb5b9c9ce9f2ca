using Cirrious.MvvmCross.Plugins.Messenger;
using VelmeRex.Core.Models;

namespace VelmeRex.Core.Messages
{
    /// <summary>
    /// Published when one player is substituted for another during a live match.
    /// </summary>
    public class PlayMatchSubMessage : MvxMessage
    {
        public PlayMatchSubMessage()
            : base(string.Empty)
        {
        }

        /// <summary>
        /// The player leaving the field; NewPlayer is the one coming on.
        /// </summary>
        public Player OldPlayer
        {
            get;
            set;
        }

        public Player NewPlayer
        {
            get;
            set;
        }
    }
}
