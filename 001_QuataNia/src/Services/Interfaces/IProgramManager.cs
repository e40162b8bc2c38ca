/*
 * Contract for training programs and exercises. It fetches current programs, computes total
 * corepoints, earned corepoints and week number from a passed list, finishes weeks, programs and
 * modules, resolves video paths, and downloads exercises, categories, videos and thumbnails. A
 * therapist program is built in steps: StoreNewTherapistProgram takes a list of strings,
 * GetNewTherapistProgram and DeleteProgramFromNewWeek read and edit it, and
 * SaveNewTherapistProgram finishes with a bool result.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using QuataNia.Model;

namespace QuataNia.Services.Interfaces
{
    public interface IProgramManager
    {
        Task<List<Program>> GetCurrentProgram();

        int GetProgramTotalCorepoints(List<Program> programs);

        int GetProgramEarnedCorepoints(List<Program> programs);

        int GetProgramWeekNumber(List<Program> programs);

        Task<bool> FinishWeekProgram(int numberOfPrograms);

        Task<Program> GetTrainingProgramDetails(Program program);

        void StartProgramIfNotStarted(int programId);

        void FinishProgramIfNotFinished(int programId);

        Task<bool> FinishProgram(int programId);

        Task<string> GetVideoPath(string url);

        Task<List<Category>> GetAllModules();

        Task<bool> DownloadAllExercises();

        Task<bool> DownloadAllCategories();

        List<Exercis> GetAllExercise();

        Task<bool> DownloadPortraitVideo(Exercis exercise);

        Task<bool> DownloadThumbnail(Exercis exercise);

        Task<List<Module>> GetExerciseForModules(List<Module> modules);

        void StoreNewTherapistProgram(List<string> program);

        List<Program> GetNewTherapistProgram();

        Task<bool> SaveNewTherapistProgram();

        void DeleteProgramFromNewWeek(int programId);

        bool IsDataCached();

        void SetIsDataCached(bool state);

        void ClearCache();

        void FinishModule(Module _currentModule);

        Task<UserStatistics> GetUserStatistics();
    }
}
