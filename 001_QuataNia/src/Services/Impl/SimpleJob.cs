using System;
using System.Threading.Tasks;
using QuataNia.Enums;
using QuataNia.Services.Interfaces;

namespace QuataNia.Services.Impl
{
    /// <summary>
    /// A named piece of work that SimpleJobService repeats every Intervall minutes.
    /// </summary>
    public class SimpleJob : ISimpleJob
    {
        private readonly Func<Task> _work;

        public SimpleJob(SimpleJobNames name, int intervall, Func<Task> work)
        {
            Name = name;
            Intervall = intervall;
            _work = work;
        }

        public int Intervall { get; set; }

        public SimpleJobNames Name { get; set; }

        public Task Run() => _work();
    }
}
