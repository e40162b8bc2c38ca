// Stand-in for Android.OS of Mono.Android: the build version, Bundle, StatFs over this machine's disk,
// and the main Looper, one UI thread with a work queue (Handler.Post/PostDelayed run on it).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace Android.OS
{
    public enum BuildVersionCodes
    {
        L = 21,
        M = 23,
        O = 26,
        OMr1 = 27,
        Tiramisu = 33,
    }

    public static class Build
    {
        public static class VERSION
        {
            /// <summary>
            /// Always API 33 here; a device reports its own level.
            /// </summary>
            public static BuildVersionCodes SdkInt => BuildVersionCodes.Tiramisu;
        }
    }

    public class Bundle : Java.Lang.Object
    {
        private readonly Dictionary<string, string> _strings = new Dictionary<string, string>();

        public void PutString(string key, string value) => _strings[key] = value;

        public string GetString(string key) => _strings.TryGetValue(key, out var value) ? value : null;

        public IEnumerable<string> KeySet() => _strings.Keys;
    }

    // Reads the disk that holds the path, or the free space the phone was told to have (FreeSpace: a full
    // phone); the block size is the usual 4 KiB.
    public class StatFs : Java.Lang.Object
    {
        private const int Block = 4096;
        private readonly long _available;

        public static long? FreeSpace { get; set; }

        public StatFs(string path) => _available = FreeSpace ?? new DriveInfo(Path.GetFullPath(path)).AvailableFreeSpace;

        public long BlockSizeLong => Block;
        public long AvailableBlocksLong => _available / Block;
        public int BlockSize => Block;
        public int AvailableBlocks => (int)Math.Min(int.MaxValue, AvailableBlocksLong);
    }

    public sealed class Looper
    {
        private readonly BlockingCollection<Action> _queue = new BlockingCollection<Action>();
        private readonly Thread _thread;
        private static readonly Lazy<Looper> Main = new Lazy<Looper>(() => new Looper());

        private Looper()
        {
            _thread = new Thread(Loop) { IsBackground = true, Name = "main" };
            _thread.Start();
        }

        public static Looper MainLooper => Main.Value;

        /// <summary>
        /// Only the main looper exists, so every other thread gets null.
        /// </summary>
        public static Looper MyLooper() => Main.IsValueCreated && Thread.CurrentThread == Main.Value._thread ? Main.Value : null;

        internal void Enqueue(Action action) => _queue.Add(action);

        private void Loop()
        {
            SynchronizationContext.SetSynchronizationContext(new LooperContext(this));
            foreach (var action in _queue.GetConsumingEnumerable())
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    // The loop goes on after logging; on Android this exception ends the app's
                    // process.
                    Android.Util.Log.Error("AndroidRuntime", "FATAL EXCEPTION: main " + e);
                }
            }
        }

        private sealed class LooperContext : SynchronizationContext
        {
            private readonly Looper _looper;

            public LooperContext(Looper looper) => _looper = looper;

            public override void Post(SendOrPostCallback d, object state) => _looper.Enqueue(() => d(state));

            public override void Send(SendOrPostCallback d, object state)
            {
                if (Thread.CurrentThread == _looper._thread)
                {
                    d(state);
                    return;
                }
                using var done = new ManualResetEventSlim();
                _looper.Enqueue(() => { try { d(state); } finally { done.Set(); } });
                done.Wait();
            }

            public override SynchronizationContext CreateCopy() => this;
        }
    }

    public class Handler : Java.Lang.Object
    {
        private readonly Looper _looper;

        public Handler(Looper looper) => _looper = looper;

        public bool Post(Action action)
        {
            _looper.Enqueue(action);
            return true;
        }

        public bool PostDelayed(Action action, long delayMillis)
        {
            Task.Delay(TimeSpan.FromMilliseconds(Math.Max(0, delayMillis))).ContinueWith(_ => _looper.Enqueue(action));
            return true;
        }
    }
}
