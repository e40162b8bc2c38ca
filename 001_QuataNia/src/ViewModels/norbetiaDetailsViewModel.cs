/*
 * View model with no members beyond what BaseViewModel provides.
 */
using ReactiveUI.Fody.Helpers;

namespace QuataNia.ViewModels
{
    public class NorbetiaDetailsViewModel : BaseViewModel
    {   
        public NorbetiaDetailsViewModel()
        {
     
        }
    }
}
