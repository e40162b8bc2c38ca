// Stand-in for the Realm package: RealmObject, the base of every stored model.
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Realms
{
    public class RealmObject : INotifyPropertyChanged
    {
        // Values of hand-woven properties while the object is in a store (see Slide, SlideHint).
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        protected RealmObject()
        {
            // Does what the weaver does for get-only list properties: they start as empty lists.
            foreach (var field in Realm.ListFields(GetType()))
            {
                if (field.GetValue(this) == null)
                    field.SetValue(this, Activator.CreateInstance(typeof(List<>).MakeGenericType(field.FieldType.GetGenericArguments())));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        // The store the object was added to (or loaded from); null before it is added and after it is removed.
        public Realm Realm { get; internal set; }

        public bool IsManaged => Realm != null;

        public bool IsValid => !Removed;

        internal bool Removed { get; set; }

        protected string GetStringValue(string propertyName) => GetObjectValue<string>(propertyName);

        protected void SetStringValue(string propertyName, string value) => SetObjectValue(propertyName, value);

        protected T GetObjectValue<T>(string propertyName) =>
            _values.TryGetValue(propertyName, out var value) ? (T)value : default;

        protected void SetObjectValue<T>(string propertyName, T value)
        {
            _values[propertyName] = value;
            RaisePropertyChanged(propertyName);
        }

        protected IList<T> GetListValue<T>(string propertyName)
        {
            if (!_values.TryGetValue(propertyName, out var list))
                _values[propertyName] = list = new List<T>();
            return (IList<T>)list;
        }

        protected void RaisePropertyChanged(string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            OnPropertyChanged(propertyName);
        }

        // A hook for subclasses; it does not raise the event.
        protected virtual void OnPropertyChanged(string propertyName)
        {
        }
    }
}
