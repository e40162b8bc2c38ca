/*
 * Contract for a background component that inherits Initialize. It publishes synchronization state
 * through an Rx subject and log-reading status through a callback, and starts or stops jobs by
 * SimpleJobNames.
 */
using QuataNia.Enums;
using System;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Subjects;

namespace QuataNia.Services.Interfaces
{
    public interface IBackgroundService : IInitializable
    {
        Subject<bool> WhenDataSynchronizing { get; set; }

        Action<BleLogsReadingStatus> ReadingBleLogsStatusChanging { get; set; }

        void ReadLogs();
       
        void UnsubscribeEvents();
        void ReInitConnector();
        void Start(SimpleJobNames simpleJobName);
        void Stop(SimpleJobNames simpleJobName);
        void StartAll();
        void StopAll();
    }
}
