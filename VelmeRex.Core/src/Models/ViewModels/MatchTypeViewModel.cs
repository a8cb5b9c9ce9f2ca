/*
 * Pairs a MatchType value with a display name for showing in lists; not stored.
 */
namespace VelmeRex.Core.Models.ViewModels
{
    public class MatchTypeViewModel
    {
        public MatchTypeViewModel()
        {
        }

        public string Name
        {
            get;
            set;
        }

        public MatchType MatchType
        {
            get;
            set;
        }
    }
}
