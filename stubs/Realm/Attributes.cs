// Stand-in for the Realm package: the attributes the models carry, the weaving contract and the exception type.
using System;

namespace Realms
{
    [AttributeUsage(AttributeTargets.All)]
    public sealed class PreserveAttribute : Attribute
    {
        public bool AllMembers;
        public bool Conditional;
    }

    // The store leaves properties marked so out of what it keeps.
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class IgnoredAttribute : Attribute { }

    // Find<T> looks objects up by this property; Add with update replaces the object with the same key.
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class PrimaryKeyAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class IndexedAttribute : Attribute { }

    // Names the helper that copies a hand-woven model's fields into the store when it is added.
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class WovenAttribute : Attribute
    {
        public WovenAttribute(Type helperType) => HelperType = helperType;
        public Type HelperType { get; }
    }

    // A property that is not automatic but is kept by the store (hand-woven accessors).
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class WovenPropertyAttribute : Attribute { }
}

namespace Realms.Weaving
{
    public interface IRealmObjectHelper
    {
        RealmObject CreateInstance();
        void CopyToRealm(RealmObject instance, bool update, bool skipDefaults);
        bool TryGetPrimaryKeyValue(RealmObject instance, out object value);
    }
}

namespace Realms.Exceptions
{
    public class RealmException : Exception
    {
        public RealmException(string message, Exception inner = null) : base(message, inner) { }
    }
}

namespace Realms.Schema
{
    // Imported by the models, nothing in it is used.
    internal static class Marker { }
}
