/*
 * Each method references events, properties or constructors that MvvmCross binding reaches through
 * reflection. Because the Xamarin linker sees them referenced, it keeps them in the build instead
 * of stripping them. The bodies only need to compile and mention those members; what they would do
 * if run does not matter.
 */
using Android.Widget;
using System;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Windows.Input;
using Android.App;
using Android.Views;
using Cirrious.CrossCore;
using Cirrious.CrossCore.Core;
using Cirrious.CrossCore.IoC;

namespace VelmeRex.Android
{
    public class LinkerPleaseInclude
    {
        public void Include(Button button)
        {
            // This references both Click and Text. Appending an empty string would leave the text
            // unchanged.
            button.Click += delegate { button.Text = button.Text + ""; };
        }

        public void Include(CheckBox checkBox)
        {
            checkBox.CheckedChange += (sender, args) =>
                {
                    checkBox.Checked = !checkBox.Checked;
                };
        }

        public void Include(Switch @switch)
        {
            @switch.CheckedChange += (sender, args) =>
            {
                @switch.Checked = !@switch.Checked;
            };
        }

        public void Include(View view)
        {
            view.Click += delegate { view.ContentDescription = view.ContentDescription + ""; };
        }

        public void Include(TextView text)
        {
            // TextChanged, Text and Hint are all referenced here, so each one survives linking.
            text.TextChanged += (sender, args) =>
            {
                text.Text = "" + text.Text;
            };
            text.Hint = "" + text.Hint;
        }

        public void Include(CheckedTextView text)
        {
            text.TextChanged += (sender, args) =>
            {
                text.Text = "" + text.Text;
            };
            text.Hint = "" + text.Hint;
        }

        public void Include(CompoundButton cb)
        {
            cb.CheckedChange += (sender, args) =>
            {
                cb.Checked = !cb.Checked;
            };
        }

        public void Include(SeekBar sb)
        {
            // Both ProgressChanged and Progress are referenced, so neither is stripped.
            sb.ProgressChanged += (sender, args) => { sb.Progress = sb.Progress + 1; };
        }

        public void Include(Activity act)
        {
            act.Title = act.Title + "";
        }

        public void Include(INotifyCollectionChanged changed)
        {
            changed.CollectionChanged += (s, e) =>
                {
                    // Reading every property of the collection-change arguments keeps all of them
                    // available to reflection.
                    var res = "" + e.Action + e.NewItems + e.NewStartingIndex + e.OldItems + e.OldStartingIndex;
                };
        }

        public void Include(ICommand command)
        {
            command.CanExecuteChanged += (sender, e) =>
            {
                // Touching CanExecuteChanged, CanExecute and Execute keeps all three ICommand
                // members.
                if (command.CanExecute(null))
                    command.Execute(null);
            };
        }

        public void Include(MvxPropertyInjector injector)
        {
            // Constructing the injector keeps its parameterless constructor in the build.
            injector = new MvxPropertyInjector();
        }

        public void Include(INotifyPropertyChanged changed)
        {
            changed.PropertyChanged += (sender, e) =>
            {
                var s = e.PropertyName;
            };
        }
    }
}
