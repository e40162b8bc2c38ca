/*
 * Holds the exercises of one module under a day number, for display as a collapsible section in a
 * day-by-day list. One constructor fills the section from a module's exercises. The other creates
 * an empty section with no module that is flagged as the last day. ChangeState toggles between
 * empty and refilled from the stored exercise list.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using QuataNia.Model;

namespace QuataNia.Common
{
    public class ObservableModuleWithExerciseGroupCollection : ObservableCollection<Exercis>
    {
        private readonly Module _module;
        public Module Module => _module;
        public int DayNumber { get; }
        public bool IsLastDay { get; }
        private readonly List<Exercis> _exercis;
        public List<Exercis> Exercis => _exercis;
        private bool _isSelected;
        public string Name => _module is null ? string.Empty : _module.Name;
        public string Icon => "defaultmodule";

        public ObservableModuleWithExerciseGroupCollection(Module module, List<Exercis> exercis, int dayNumber) : base(exercis)
        {
            _module = module;
            _exercis = exercis;
            DayNumber = dayNumber;
        }

        /// <summary>
        /// Builds the empty closing section. Module stays null, so Name returns an empty string,
        /// and this is the only place IsLastDay becomes true.
        /// </summary>
        public ObservableModuleWithExerciseGroupCollection(int dayNumber) : base(new List<Exercis>())
        {
            _exercis = new List<Exercis>();
            DayNumber = dayNumber;
            IsLastDay = true;
        }

        /// <summary>
        /// Each call flips the flag: selected clears the visible items, and unselected re-adds all
        /// stored exercises. The base constructor copied those exercises, so clearing leaves them
        /// intact.
        /// </summary>
        public void ChangeState()
        {
            _isSelected = !_isSelected;

            if (_isSelected)
            {
                ClearItems();
            }
            else
            {
                foreach (Exercis cat in _exercis)
                    Add(cat);
            }
        }
    }
}
