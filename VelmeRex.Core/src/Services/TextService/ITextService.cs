namespace VelmeRex.Core.Services.TextService
{
    /// <summary>
    /// Contract that maps a key to localized text.
    /// </summary>
    public interface ITextService
    {
        string GetLocalizedText(string key);
    }
}
