/*
 * Carries no data; publishing the message itself signals that the match timer has run out.
 */
using Cirrious.MvvmCross.Plugins.Messenger;

namespace VelmeRex.Core.Messages
{
    public class MatchTimerUpMessage : MvxMessage
    {
        public MatchTimerUpMessage() : base(string.Empty)
        {
        }
    }
}
