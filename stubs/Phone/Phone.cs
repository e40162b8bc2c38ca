// Stand-in for the phone itself: it does Android's part and no more. It creates the app's launcher activity
// (MainActivity) on the UI thread, calls OnCreate/OnStart, and is the screen and the finger: Show prints the
// page on top (open dialogs and popups first), the other commands tap, type, toggle, pick and press back.
// The console program (Program.cs) and the tests drive the same class.
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Android.App;
using Android.Content;
using Android.OS;
using Plugin.BLE.Simulation;
using Plugin.Connectivity;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Application = Xamarin.Forms.Application;

namespace Phone
{
    public class Phone
    {
        private static readonly Handler Ui = new Handler(Looper.MainLooper);

        public Activity Activity { get; private set; }

        /// <summary>Launches the activity the app declares as its main launcher, as Android does.</summary>
        public static Phone Start()
        {
            var app = Assembly.Load("QuataNia.Droid");
            var launcher = app.GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            var phone = new Phone();
            // On Android the app's Personal folder is there before it starts.
            Environment.GetFolderPath(Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.Create);
            phone.OnUi(() =>
            {
                // A new start is a new process: what was on the screen before is gone.
                PopupNavigation.Instance.PopAllAsync(false);
                foreach (var dialog in Dialogs.OpenDialogs.ToList())
                    dialog.Dispose();
                phone.Activity = (Activity)Activator.CreateInstance(launcher);
                phone.Activity.PerformCreate(null);
                phone.Activity.PerformStart();
                return true;
            });
            phone.Settle();
            return phone;
        }

        public T OnUi<T>(Func<T> action)
        {
            var done = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
            Ui.Post(() =>
            {
                try { done.SetResult(action()); }
                catch (Exception e) { done.SetException(e); }
            });
            return done.Task.GetAwaiter().GetResult();
        }

        /// <summary>Lets the UI thread run what the last command queued.</summary>
        public void Settle(int milliseconds = 300)
        {
            var until = DateTime.UtcNow.AddMilliseconds(milliseconds);
            do
            {
                OnUi(() => true);
                Thread.Sleep(20);
            } while (DateTime.UtcNow < until);
        }

        private static UserDialogsImpl Dialogs => (UserDialogsImpl)UserDialogs.Instance;

        private static Page Top => Screen.TopPage(Application.Current, PopupNavigation.Instance.PopupStack);

        public string Show() => OnUi(() =>
        {
            var dialog = Dialogs.OpenDialogs.LastOrDefault();
            if (dialog != null)
                return $"dialog \"{dialog.Title}\": {dialog.Message}\n" + string.Concat(dialog.Buttons.Select(b => $" button \"{b}\"\n"));
            // No page yet while the app starts.
            return Application.Current?.MainPage == null ? "(no app)\n" : Screen.Print(Top);
        });

        /// <summary>Waits until the screen shows the text, and returns the screen.</summary>
        public string WaitFor(string text, int seconds = 10)
        {
            var until = DateTime.UtcNow.AddSeconds(seconds);
            string screen;
            while (!(screen = Show()).Contains(text) && DateTime.UtcNow < until)
                Thread.Sleep(100);
            return screen;
        }

        public void Tap(string target)
        {
            var tapped = OnUi(() =>
            {
                var dialog = Dialogs.OpenDialogs.LastOrDefault();
                if (dialog != null)
                {
                    dialog.Tap(dialog.Buttons.First(b => string.Equals(b, target, StringComparison.OrdinalIgnoreCase)));
                    return true;
                }
                return Screen.Tap(Top, target);
            });
            if (!tapped)
                throw new InvalidOperationException($"nothing to tap: {target}");
            Settle();
        }

        public void Type(string target, string text) => OnTop(target, element =>
        {
            switch (element)
            {
                case Entry entry: entry.Text = text; entry.SendCompleted(); break;
                case SearchBar search: search.Text = text; search.OnSearchButtonPressed(); break;
                default: throw new InvalidOperationException($"no entry: {target}");
            }
        });

        public void Toggle(string target) => OnTop(target, element =>
        {
            switch (element)
            {
                case VisualElement { IsEnabled: false }: throw new InvalidOperationException($"disabled: {target}");
                case Switch toggle: toggle.IsToggled = !toggle.IsToggled; break;
                case CheckBox check: check.IsChecked = !check.IsChecked; break;
                default: throw new InvalidOperationException($"no switch: {target}");
            }
        });

        /// <summary>Scrolls the list to its end: its last row appears, as under a finger.</summary>
        public void Scroll(string target) => OnTop(target, element =>
        {
            var list = element as ListView ?? throw new InvalidOperationException($"no list: {target}");
            var cells = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
            if (cells.Count > 0)
                list.SendCellAppearing(cells[cells.Count - 1]);
        });

        /// <summary>Picks in the picker with that AutomationId or title (a dialog picker's column is titled by its header).</summary>
        public void Pick(string target, string item) => OnTop(null, _ =>
        {
            var picker = Screen.Walk(Top).Select(w => w.Element).OfType<Picker>().FirstOrDefault(p => p.AutomationId == target || p.Title == target)
                ?? throw new InvalidOperationException($"no picker: {target}");
            picker.SelectedIndex = picker.Items.IndexOf(item);
        });

        /// <summary>The web view on top follows a link to the address: its Android web view asks its client, then loads it.</summary>
        public void Open(string url) => OnTop(null, _ =>
        {
            var web = Screen.Walk(Top).Select(w => w.Element).OfType<WebView>().FirstOrDefault()
                ?? throw new InvalidOperationException("no web view");
            ((WebViewRenderer)Platform.GetRenderer(web)).Control.FollowLink(url);
        });

        public void Back()
        {
            OnUi(() => { Activity.OnBackPressed(); return true; });
            Settle();
        }

        /// <summary>The network on, on mobile data rather than WiFi (cellular), or off.</summary>
        public void Net(bool on, bool cellular = false)
        {
            OnUi(() => { Android.Telephony.TelephonyManager.MobileData = on && cellular; CrossConnectivity.SetConnected(on, cellular); return true; });
            Settle();
        }

        public string Notifications()
        {
            var manager = (NotificationManager)Activity.GetSystemService(Context.NotificationService);
            return string.Concat(manager.Posted.Select(n => $"notification \"{n.Title}\": {n.Text}\n"));
        }

        private void OnTop(string target, Action<Element> action)
        {
            OnUi(() =>
            {
                action(target == null ? null : Screen.Find(Top, target) ?? throw new InvalidOperationException($"not on screen: {target}"));
                return true;
            });
            Settle();
        }

        /// <summary>Runs one console command and returns what the screen says to it.</summary>
        public string Run(string line)
        {
            var words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            var rest = line.Trim().Substring(words[0].Length).Trim();
            switch (words[0])
            {
                case "show": return Show();
                case "tap": Tap(rest); return "";
                case "type": Type(words[1], words.Length > 2 ? words[2] : ""); return "";
                case "toggle": Toggle(rest); return "";
                case "scroll": Scroll(rest); return "";
                case "pick": Pick(words[1], words.Length > 2 ? words[2] : ""); return "";
                case "open": Open(rest); return "";
                case "back": Back(); return "";
                case "wait": Settle((int)(double.Parse(rest, System.Globalization.CultureInfo.InvariantCulture) * 1000)); return "";
                case "net": Net(rest == "on" || rest == "cellular", rest == "cellular"); return "";
                case "notifications": return Notifications();
                case "picture": Plugin.Media.CrossMedia.NextPicture = rest; return "";
            }
            var clip = OnUi(() => SimulatedBle.Execute(line.Trim()));
            Settle();
            return clip ?? $"unknown command: {line}\n";
        }
    }
}
