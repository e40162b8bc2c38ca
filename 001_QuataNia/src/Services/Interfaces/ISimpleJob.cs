/*
 * A named job with a settable interval, run asynchronously through Run.
 */
using QuataNia.Enums;
using System.Threading.Tasks;

namespace QuataNia.Services.Interfaces
{
    public interface ISimpleJob
    {
        int Intervall { get; set; }

        SimpleJobNames Name { get; set; }

        Task Run();
    }
}
