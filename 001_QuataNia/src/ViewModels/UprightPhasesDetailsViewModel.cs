/*
 * Declares a view model deriving from BaseViewModel with no members of its own.
 */
namespace QuataNia.ViewModels {
    public class UprightPhasesDetailsViewModel : BaseViewModel {
    }
}
