// Stand-in for the Java side of Mono.Android (Java.Lang, Java.IO, Java.Util, Java.Interop): plain .NET objects.
using System;
using System.Globalization;

namespace Java.Lang
{
    public class Object : IDisposable
    {
        public bool IsDisposed { get; private set; }

        public void Dispose()
        {
            IsDisposed = true;
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }

    // Java exceptions are .NET exceptions in Xamarin.Android.
    public class Throwable : Exception
    {
        public Throwable(string message, Exception inner) : base(message, inner)
        {
        }

        public static Throwable FromException(Exception e) => new Throwable(e.Message, e);

        public override string ToString() => InnerException?.ToString() ?? base.ToString();
    }

    public interface ICharSequence
    {
    }

    public sealed class String : Object, ICharSequence
    {
        private readonly string _value;

        public String(string value) => _value = value;

        public override string ToString() => _value;
    }
}

namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        public File(string path) => Path = path;

        public string Path { get; }
    }
}

namespace Java.Util
{
    // The default locale is this machine's current culture, written the Java way ("de_DE"); a phone always has
    // one, so the invariant culture reads as en_US.
    public sealed class Locale : Java.Lang.Object
    {
        private readonly string _name;

        private Locale(CultureInfo culture) => _name = culture.Name.Length == 0 ? "en_US" : culture.Name.Replace('-', '_');

        public static Locale Default => new Locale(CultureInfo.CurrentCulture);

        public override string ToString() => _name;
    }
}

namespace Java.Interop
{
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ExportAttribute : Attribute
    {
        public ExportAttribute(string name)
        {
        }
    }
}
