/*
 * Contract that writes received data strings asynchronously, returns the latest ClipData matching
 * a predicate, and keeps the clip's last connection flag.
 */
using QuataNia.Model;
using System;
using System.Threading.Tasks;

namespace QuataNia.Services.Interfaces
{
    public interface IBleDataService
    {
        Task WriteRecievedDataAsync(string recieciedData);

        ClipData GetLastRecievedData(Func<ClipData, bool> withPredicate);

        bool IsClipLastStatusConnected();

        void SetIsClipLastStatusConnected(bool state);

        bool IsCharacteristicNull { get; set; }
    }
}
