/*
 * Contract for one asynchronous scan that returns no value.
 */
using System.Threading.Tasks;

namespace QuataNia.Services.Interfaces
{
    public interface ICodeScannerService
    {
        Task Scan();
    }
}
