/*
 * Contract that enqueues OfflineHttpRequest objects asynchronously, with a separate Sync call.
 */
using QuataNia.Model;
using System.Threading.Tasks;

namespace QuataNia.Services.Interfaces
{
    public interface IRequestQueueService
    {
        void Sync();

        Task Enqueue(OfflineHttpRequest request);
    }
}
