/*
 * An MvvmCross messenger message that carries nothing beyond the sender that published it.
 */
using Cirrious.MvvmCross.Plugins.Messenger;

namespace VelmeRex.Android.Messages
{
    public class AndroidBackClickedMessage : MvxMessage
    {
        public AndroidBackClickedMessage(object sender) : base(sender)
        {
        }
    }
}
