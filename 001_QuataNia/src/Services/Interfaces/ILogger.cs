/*
 * Logging contract with six levels from Trace to Fatal, each taking a text and params arguments,
 * plus the log folder path.
 */
namespace QuataNia.Services.Interfaces
{
    public interface ILogger
    {
        string LogFolder { get; }

        void Trace(string text, params object[] args);

        void Debug(string text, params object[] args);

        void Info(string text, params object[] args);

        void Warn(string text, params object[] args);

        void Error(string text, params object[] args);

        void Fatal(string text, params object[] args);
    }
}
