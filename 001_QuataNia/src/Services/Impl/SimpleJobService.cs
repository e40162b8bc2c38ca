using System;
using System.Collections.Generic;
using System.Linq;
using QuataNia.Common;
using QuataNia.Enums;
using QuataNia.Services.Interfaces;

namespace QuataNia.Services.Impl
{
    /// <summary>
    /// Runs its jobs, each on a timer of its own every Intervall minutes (the first run one interval after the
    /// start), until stopped. Starting a running job changes nothing.
    /// </summary>
    public class SimpleJobService : ISimpleJobService
    {
        private readonly List<ISimpleJob> _jobs;
        private readonly Dictionary<SimpleJobNames, RepeatableTimer> _running = new Dictionary<SimpleJobNames, RepeatableTimer>();

        public SimpleJobService(IEnumerable<ISimpleJob> jobs)
        {
            _jobs = jobs.ToList();
        }

        public void Start(SimpleJobNames simpleJobName)
        {
            var job = _jobs.FirstOrDefault(j => j.Name == simpleJobName);
            lock (_running)
            {
                if (job == null || _running.ContainsKey(simpleJobName))
                    return;
                var interval = TimeSpan.FromMinutes(job.Intervall);
                _running[simpleJobName] = new RepeatableTimer(interval, interval, () => job.Run().GetAwaiter().GetResult());
            }
        }

        public void Stop(SimpleJobNames simpleJobName)
        {
            lock (_running)
            {
                if (_running.Remove(simpleJobName, out var timer))
                    timer.StopTimer();
            }
        }

        public void StartAll() => _jobs.ForEach(job => Start(job.Name));

        public void StopAll() => _jobs.ForEach(job => Stop(job.Name));
    }
}
