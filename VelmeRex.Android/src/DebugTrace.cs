/*
 * Implements the MvvmCross trace interface so that every trace message is dropped without being
 * written anywhere. This holds whether the message comes as text, as a lazy delegate or as a
 * format string with arguments.
 */
using System;
using Cirrious.CrossCore.Platform;

namespace VelmeRex.Android
{
    public class DebugTrace : IMvxTrace
    {
        public void Trace(MvxTraceLevel level, string tag, Func<string> message)
        {
        }

        public void Trace(MvxTraceLevel level, string tag, string message)
        {
        }

        public void Trace(MvxTraceLevel level, string tag, string message, params object[] args)
        {
            try
            {
            }
            catch (FormatException)
            {
                Trace(MvxTraceLevel.Error, tag, "Exception during trace of {0} {1}", level, message);
            }
        }
    }
}
