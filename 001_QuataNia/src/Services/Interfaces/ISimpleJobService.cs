/*
 * Starts or stops jobs one at a time by SimpleJobNames or all at once, matching the four job
 * methods of IBackgroundService.
 */
using QuataNia.Enums;
using QuataNia.Services.Impl;

namespace QuataNia.Services.Interfaces
{
    public interface ISimpleJobService
    {
        void Start(SimpleJobNames simpleJobName);
        
        void Stop(SimpleJobNames simpleJobName);
        
        void StartAll();
        
        void StopAll();
    }
}
