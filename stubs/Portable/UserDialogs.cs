// Stand-in for Acr.UserDialogs (no registry serves it). Plain: there is no screen here. Each dialog
// is recorded in Shown; a dialog that asks takes the answer a caller queued in Answers (true/false
// for a confirm, an option's text for an action sheet), else it is cancelled.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Acr.UserDialogs
{
    /// <summary>
    /// Shown and Answers are static, so every RecordingUserDialogs instance shares one record and
    /// one queue, each touched under a lock. A caller must queue answers before the call that asks,
    /// because each asking dialog takes the next answer in queue order, whatever it was meant for.
    /// </summary>
    public class ActionSheetOption
    {
        public ActionSheetOption(string text, Action action = null)
        {
            Text = text;
            Action = action;
        }

        public string Text { get; set; }

        public Action Action { get; set; }
    }

    public class ActionSheetConfig
    {
        public string Title { get; set; }

        public IList<ActionSheetOption> Options { get; set; } = new List<ActionSheetOption>();

        public ActionSheetOption Cancel { get; set; }

        public ActionSheetOption Destructive { get; set; }

        public ActionSheetConfig Add(string text, Action action = null)
        {
            Options.Add(new ActionSheetOption(text, action));
            return this;
        }

        public ActionSheetConfig SetDestructive(string text = null, Action action = null)
        {
            Destructive = new ActionSheetOption(text, action);
            return this;
        }
    }

    public class ConfirmConfig
    {
        public string Title { get; set; }

        public string Message { get; set; }

        public string OkText { get; set; }

        public string CancelText { get; set; }
    }

    public interface IProgressDialog : IDisposable
    {
        string Title { get; set; }
        bool IsShowing { get; }
        void Show();
        void Hide();
    }

    public interface IUserDialogs
    {
        void Alert(string message, string title = null, string okText = null);
        Task<bool> ConfirmAsync(ConfirmConfig config);
        Task<bool> ConfirmAsync(string message, string title = null, string okText = null, string cancelText = null);
        void ActionSheet(ActionSheetConfig config);
        IProgressDialog Loading(string title = null, Action onCancel = null, string cancelText = null, bool show = true);
    }

    public static class UserDialogs
    {
        public static IUserDialogs Instance { get; set; } = new RecordingUserDialogs();

        /// <summary>The real library binds to the activity; the stand-in needs nothing.</summary>
        public static void Init(object activityOrApplication) { }
    }

    public class RecordingUserDialogs : IUserDialogs
    {
        public static readonly List<object> Shown = new List<object>();
        public static readonly Queue<object> Answers = new Queue<object>();

        public class AlertRecord
        {
            public string Title { get; set; }
            public string Message { get; set; }
        }

        private class ProgressDialog : IProgressDialog
        {
            public string Title { get; set; }
            public bool IsShowing { get; private set; }
            public void Show() => IsShowing = true;
            public void Hide() => IsShowing = false;
            public void Dispose() => Hide();
        }

        private static object Answer()
        {
            lock (Answers) return Answers.Count > 0 ? Answers.Dequeue() : null;
        }

        private static void Record(object dialog)
        {
            lock (Shown) Shown.Add(dialog);
        }

        public void Alert(string message, string title = null, string okText = null) => Record(new AlertRecord { Title = title, Message = message });

        public Task<bool> ConfirmAsync(ConfirmConfig config)
        {
            Record(config);
            // An empty queue, or a queued answer that is not a bool, gives false at once, where
            // the library would wait for the user's tap.
            return Task.FromResult(Answer() as bool? ?? false);
        }

        public Task<bool> ConfirmAsync(string message, string title = null, string okText = null, string cancelText = null)
            => ConfirmAsync(new ConfirmConfig { Message = message, Title = title, OkText = okText, CancelText = cancelText });

        public void ActionSheet(ActionSheetConfig config)
        {
            Record(config);
            var text = Answer() as string;
            var chosen = config.Options.Concat(new[] { config.Destructive }).FirstOrDefault(o => o != null && text != null && o.Text == text) ?? config.Cancel;
            chosen?.Action?.Invoke();
        }

        public IProgressDialog Loading(string title = null, Action onCancel = null, string cancelText = null, bool show = true)
        {
            var dialog = new ProgressDialog { Title = title };
            Record(dialog);
            if (show)
                dialog.Show();
            return dialog;
        }
    }
}
