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
        /// The player coming on from the bench; NewPlayer is the one leaving the field.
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
