// Stand-in for the ReactiveUI.Fody package's helpers (ReactiveUI.Fody.Helpers): the [Reactive] marker that
// the weaver in stubs/ReactiveUI.Fody turns into change notification.
using System;

namespace ReactiveUI.Fody.Helpers
{
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class ReactiveAttribute : Attribute
    {
    }
}
