using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Plugin.Settings;
using QuataNia.Common.Enums;
using QuataNia.Model;
using QuataNia.Services.Interfaces;

namespace QuataNia.Services.Impl
{
    /// <summary>
    /// The training programs and their exercises. The start-up download keeps the media of the exercise catalogue
    /// (each exercise's video and thumbnail, under its URL in the file store); the program calls go to their
    /// backend routes as they are, with the stored token. A new therapist week is kept here until it is saved.
    /// </summary>
    public class ProgramManager : IProgramManager
    {
        private readonly INetworkService _networkService;
        private readonly IDataService _dataService;
        private readonly IFileService _fileService;
        private readonly IUserSecurityStore _userSecurityStore;
        private readonly List<Program> _newTherapistProgram = new List<Program>();

        public ProgramManager(INetworkService networkService, IDataService dataService, IFileService fileService,
            IUserSecurityStore userSecurityStore)
        {
            _networkService = networkService;
            _dataService = dataService;
            _fileService = fileService;
            _userSecurityStore = userSecurityStore;
        }

        private string Token => _userSecurityStore.Token;

        public Task<List<Program>> GetCurrentProgram() => _networkService.GetProgram(Token);

        public int GetProgramTotalCorepoints(List<Program> programs) => programs?.Sum(p => p.Corepoints) ?? 0;

        public int GetProgramEarnedCorepoints(List<Program> programs) => programs?.Where(p => p.IsFinished).Sum(p => p.Corepoints) ?? 0;

        public int GetProgramWeekNumber(List<Program> programs) => programs?.FirstOrDefault()?.ProgramWeekNumber ?? 0;

        public Task<bool> FinishWeekProgram(int numberOfPrograms) => _networkService.FinishWeekProgram(Token, numberOfPrograms);

        public Task<Program> GetTrainingProgramDetails(Program program) => _networkService.GetTrainingProgramById(program.Id, Token);

        public void StartProgramIfNotStarted(int programId) =>
            UpdateProgram(programId, p => !p.IsStarted, p => (p.IsStarted, p.StartedAt) = (true, DateTimeOffset.Now));

        public void FinishProgramIfNotFinished(int programId) =>
            UpdateProgram(programId, p => !p.IsFinished, p => (p.IsFinished, p.FinishedAt) = (true, DateTimeOffset.Now.ToString("o")));

        public Task<bool> FinishProgram(int programId) => _networkService.FinishProgram(programId, Token);

        /// <summary>
        /// The local file of the video, downloaded first when it is not here yet; null when it cannot be had.
        /// </summary>
        public async Task<string> GetVideoPath(string url)
        {
            if (!_fileService.FileExist(url) && !await _networkService.DownloadVideo(Token, url))
                return null;
            return _fileService.ReturnFilePath(_fileService.GetFilePath(url));
        }

        public Task<List<Category>> GetAllModules() => _networkService.GetAllModules();

        /// <summary>
        /// False when the catalogue or one of its files could not be downloaded.
        /// </summary>
        public async Task<bool> DownloadAllExercises()
        {
            var exercises = await _networkService.GetExerciseList();
            if (exercises == null)
                return false;
            var ok = true;
            foreach (var url in exercises.SelectMany(e => new[] { e.VideoPortrait, e.Thumbnail }).Where(u => !string.IsNullOrEmpty(u)).Distinct())
                ok &= await _networkService.DownloadVideo(Token, url);
            return ok;
        }

        public async Task<bool> DownloadAllCategories()
        {
            var categories = await _networkService.GetAllModules();
            if (categories == null)
                return false;
            var realm = _dataService.GetInstance();
            realm.Write(() =>
            {
                realm.RemoveAll<Module>();
                realm.RemoveAll<Category>();
                categories.ForEach(c => realm.Add(c));
            });
            return true;
        }

        public List<Exercis> GetAllExercise() => _dataService.GetInstance().All<Exercis>().ToList();

        public Task<bool> DownloadPortraitVideo(Exercis exercise) => _networkService.DownloadVideo(Token, exercise.VideoPortrait);

        public Task<bool> DownloadThumbnail(Exercis exercise) => _networkService.DownloadVideo(Token, exercise.Thumbnail);

        /// <summary>
        /// The modules carry no id to ask their exercises by on this backend: they are given back as they are.
        /// </summary>
        public Task<List<Module>> GetExerciseForModules(List<Module> modules) => Task.FromResult(modules);

        public void StoreNewTherapistProgram(List<string> program)
        {
            _newTherapistProgram.Clear();
            _newTherapistProgram.AddRange(program.Select((name, i) => new Program { Id = i + 1, Name = name }));
        }

        public List<Program> GetNewTherapistProgram() => _newTherapistProgram.ToList();

        public async Task<bool> SaveNewTherapistProgram()
        {
            foreach (var program in _newTherapistProgram.ToList())
            {
                if (await _networkService.StoreNewTrainingProgram(Token, program) == null)
                    return false;
                _newTherapistProgram.Remove(program);
            }
            return true;
        }

        public void DeleteProgramFromNewWeek(int programId) => _newTherapistProgram.RemoveAll(p => p.Id == programId);

        public bool IsDataCached() => CrossSettings.Current.GetValueOrDefault(DataKey.IsDataCached, false);

        public void SetIsDataCached(bool state) => CrossSettings.Current.AddOrUpdateValue(DataKey.IsDataCached, state);

        public void ClearCache()
        {
            _dataService.DropProgramsCache();
            SetIsDataCached(false);
        }

        /// <summary>
        /// A module keeps no progress of its own on this backend (the training programs are not in this app).
        /// </summary>
        public void FinishModule(Module _currentModule) =>
            throw new NotSupportedException("Modules keep no progress of their own.");

        public Task<UserStatistics> GetUserStatistics() => _networkService.GetUserStatistics();

        private void UpdateProgram(int programId, Func<Program, bool> condition, Action<Program> update)
        {
            var realm = _dataService.GetInstance();
            var program = realm.Find<Program>(programId);
            if (program != null && condition(program))
                realm.Write(() => update(program));
        }
    }
}
