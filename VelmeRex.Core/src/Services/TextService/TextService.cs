/*
 * Returns the string for a resource key from the Dutch resource set when the shared session
 * language is Dutch, otherwise from the default set; the language is read on every call.
 */
using System.Text;
using VelmeRex.Core.Resources;
using VelmeRex.Core.Resources.NL;
using Cirrious.MvvmCross.Plugins.File;
using Cirrious.CrossCore;
using Cirrious.CrossCore.IoC;
using VelmeRex.Core.Infrastructure;
using Cirrious.CrossCore.Platform;

namespace VelmeRex.Core.Services.TextService
{
    internal class TextService : ITextService
    {

        public TextService()
        {
            
        }

        public string GetLocalizedText(string key)
        {
            var language = Session.Instance.Language;

            switch (language)
            {
                case Language.Dutch:
                    return Resources.NL.Resources.ResourceManager.GetString(key);

                default:
                    // GetString yields null for an unknown key.
                    return Resources.Resources.ResourceManager.GetString(key);
            }
        }
    }
}
