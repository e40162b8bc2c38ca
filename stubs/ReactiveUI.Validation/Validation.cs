// Stand-in for the ReactiveUI.Validation package (1.x shape): the view model's validation context. The project
// adds no validation rules to it, so it has no members.
namespace ReactiveUI.Validation.Contexts
{
    public class ValidationContext
    {
    }
}

namespace ReactiveUI.Validation.Abstractions
{
    public interface IValidatableViewModel
    {
        Contexts.ValidationContext ValidationContext { get; }
    }
}

// Imported by the project's files, no member used; a namespace reaches other assemblies only with a type in it.
namespace ReactiveUI.Validation.Extensions
{
    internal static class Marker { }
}

namespace ReactiveUI.Validation.Helpers
{
    internal static class Marker { }
}
