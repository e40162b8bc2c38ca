using System;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Plugin.BLE.Abstractions.Contracts;
using Plugin.BLE.Abstractions.EventArgs;
using QuataNia.Bluetooth.EventArgs;
using QuataNia.Services.Impl.Firebase;

namespace QuataNia.Bluetooth
{
    /// <summary>
    /// One characteristic of the connected clip. Writes are queued and sent one after the other (the radio takes
    /// one at a time); a failed write is handed to the error callback, or logged when there is none.
    /// </summary>
    public class ClipCharacteristic
    {
        private readonly ICharacteristic _characteristic;
        private readonly object _queueLock = new object();
        private Task _writeQueue = Task.CompletedTask;

        public ClipCharacteristic(ICharacteristic characteristic)
        {
            _characteristic = characteristic;
            WhenDataReceived = Observable
                .FromEventPattern<CharacteristicUpdatedEventArgs>(h => characteristic.ValueUpdated += h, h => characteristic.ValueUpdated -= h, Scheduler.Immediate)
                .Select(e => new RecievedDataArgs(e.EventArgs.Characteristic.Value));
        }

        public Guid Id => _characteristic.Id;

        /// <summary>
        /// The clip's notifications on this characteristic, while a subscription lives. A subscription listens at once
        /// (not when the UI thread that made this gets to it): no answer to a command written after it is lost.
        /// </summary>
        public IObservable<RecievedDataArgs> WhenDataReceived { get; }

        public Task StartNotifications() => _characteristic.StartUpdatesAsync();

        public void Write(byte[] data)
        {
            Write(data, null);
        }

        public void Write(byte[] data, Action<Exception> onError)
        {
            lock (_queueLock)
            {
                _writeQueue = _writeQueue.ContinueWith(async _ =>
                {
                    try
                    {
                        await _characteristic.WriteAsync(data);
                    }
                    catch (Exception ex)
                    {
                        if (onError != null)
                            onError(ex);
                        else
                            CrossFirebaseCrashlytics.Current.LogException(ex);
                    }
                }, TaskScheduler.Default).Unwrap();
            }
        }
    }
}
