namespace QuataNia.ViewModels
{
    /// <summary>
    /// The imprint page: its text is a resource, so the view model adds nothing to the base.
    /// </summary>
    public class ImprintPageViewModel : BaseViewModel
    {
    }
}
