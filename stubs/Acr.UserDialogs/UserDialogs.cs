// Stand-in for the Acr.UserDialogs package: alerts and action sheets. A dialog stays open in
// UserDialogsImpl.OpenDialogs until the screen (stubs/Phone) taps one of its buttons or it is disposed.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Acr.UserDialogs
{
    public interface IUserDialogs
    {
        IDisposable Alert(string message, string title = null, string okText = null);
        Task AlertAsync(string message, string title = null, string okText = null, CancellationToken? cancelToken = null);
        Task<bool> ConfirmAsync(string message, string title = null, string okText = null, string cancelText = null, CancellationToken? cancelToken = null);
        IDisposable ActionSheet(ActionSheetConfig config);
    }

    public static class UserDialogs
    {
        public static IUserDialogs Instance { get; } = new UserDialogsImpl();

        // Android hands over the activity that hosts the dialogs; here the phone's screen shows them.
        public static void Init(object activity)
        {
        }
    }

    public class ActionSheetConfig
    {
        internal readonly List<(string Text, Action Action)> Options = new List<(string, Action)>();

        public string Title { get; set; }

        public ActionSheetConfig Add(string text, Action action = null)
        {
            Options.Add((text, action));
            return this;
        }
    }

    public class UserDialogsImpl : IUserDialogs
    {
        private readonly List<OpenDialog> open = new List<OpenDialog>();

        // The last one is on top.
        public IReadOnlyList<OpenDialog> OpenDialogs
        {
            get { lock (open) return open.ToArray(); }
        }

        public IDisposable Alert(string message, string title = null, string okText = null) =>
            Show(title, message, new[] { (okText ?? "OK", (Action)null) }, null);

        /// <summary>
        /// The cancellation token is ignored here, as in ConfirmAsync, so the task ends only when a
        /// button is tapped or the dialog is disposed; in Acr.UserDialogs, cancelling the token
        /// closes the dialog and cancels the task.
        /// </summary>
        public Task AlertAsync(string message, string title = null, string okText = null, CancellationToken? cancelToken = null)
        {
            var answered = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            Show(title, message, new[] { (okText ?? "OK", (Action)null) }, () => answered.TrySetResult(true));
            return answered.Task;
        }

        // True when the OK button is tapped, false for cancel. No caller passes a cancellation token.
        public Task<bool> ConfirmAsync(string message, string title = null, string okText = null, string cancelText = null, CancellationToken? cancelToken = null)
        {
            var answered = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            Show(title, message, new[] { (okText ?? "OK", (Action)(() => answered.TrySetResult(true))), (cancelText ?? "Cancel", (Action)(() => answered.TrySetResult(false))) }, null);
            return answered.Task;
        }

        public IDisposable ActionSheet(ActionSheetConfig config) => Show(config.Title, null, config.Options, null);

        private OpenDialog Show(string title, string message, IEnumerable<(string, Action)> buttons, Action closed)
        {
            var dialog = new OpenDialog(this, title, message, buttons.ToList(), closed);
            lock (open) open.Add(dialog);
            return dialog;
        }

        internal bool Close(OpenDialog dialog)
        {
            lock (open) return open.Remove(dialog);
        }
    }

    public sealed class OpenDialog : IDisposable
    {
        private readonly UserDialogsImpl owner;
        private readonly List<(string Text, Action Action)> buttons;
        private readonly Action closed;

        internal OpenDialog(UserDialogsImpl owner, string title, string message, List<(string, Action)> buttons, Action closed)
        {
            this.owner = owner;
            Title = title;
            Message = message;
            this.buttons = buttons;
            this.closed = closed;
        }

        public string Title { get; }
        public string Message { get; }
        public IEnumerable<string> Buttons => buttons.Select(b => b.Text);

        // Answers the dialog: it closes, then the button's action runs.
        public void Tap(string button)
        {
            var index = buttons.FindIndex(b => b.Text == button);
            if (index < 0) throw new ArgumentException($"The dialog has no button '{button}'");
            Dispose();
            buttons[index].Action?.Invoke();
        }

        public void Dispose()
        {
            if (owner.Close(this)) closed?.Invoke();
        }
    }
}
