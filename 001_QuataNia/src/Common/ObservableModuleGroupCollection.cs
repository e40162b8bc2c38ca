/*
 * Groups Module items under a Category so a list can show them as one collapsible section. The
 * collection starts filled with the child modules, and ChangeState toggles between empty and
 * refilled from the stored child list.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using QuataNia.Model;

namespace QuataNia.Common
{
    public class ObservableModuleGroupCollection : ObservableCollection<Module>
    {
        private readonly Category _category;
        public Category ParentModule => _category;
        private readonly IEnumerable<Module> _childModules;
        public IEnumerable<Module> ChildModules => _childModules;
        private bool _isSelected;
        public string Name => _category.Name;
        /// <summary>
        /// Falls back to defaultmodule when no category is set; Name has no such check.
        /// </summary>
        public string Icon => _category != null ? _category.Icon : "defaultmodule";

        public ObservableModuleGroupCollection(Category category, IList<Module> childModules) : base(childModules)
        {
            _category = category;
            _childModules = childModules;
        }

        /// <summary>
        /// The base constructor copied the modules, so clearing leaves the stored list intact and
        /// the next call re-adds every child in order.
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
                foreach (Module cat in _childModules)
                    Add(cat);
            }
        }
    }
}
