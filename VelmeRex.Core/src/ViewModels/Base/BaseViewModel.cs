/*
 * Base view model that holds a title and notifies bound views when it changes.
 */
using Cirrious.MvvmCross.ViewModels;

namespace VelmeRex.Core.ViewModels.Base
{
    public class BaseViewModel : MvxViewModel
    {
        private string _title;

        public BaseViewModel()
        {
            
        }         

        public string Title
        {
            get { return _title; }
            set 
            {                
                // Skipping equal values avoids raising change notifications that would needlessly
                // refresh bindings.
                if (string.Equals(_title, value))
                    return;

                _title = value;
                RaisePropertyChanged("Title");
            }
        }
    }
}
