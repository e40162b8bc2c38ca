// Stand-in for the Xam.Plugins.Settings package: a key-value store kept in a JSON file in the app's data folder.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Plugin.Settings.Abstractions;

namespace Plugin.Settings.Abstractions
{
    public interface ISettings
    {
        T GetValueOrDefault<T>(string key, T defaultValue);
        bool AddOrUpdateValue<T>(string key, T value);
        bool Contains(string key);
    }
}

namespace Plugin.Settings
{
    public static class CrossSettings
    {
        private static readonly Lazy<ISettings> Settings = new Lazy<ISettings>(() => new FileSettings(
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.Create), "settings.json")));

        public static ISettings Current => Settings.Value;

        private class FileSettings : ISettings
        {
            private readonly string _path;
            private readonly Dictionary<string, JToken> _values;

            public FileSettings(string path)
            {
                _path = path;
                _values = File.Exists(path)
                    ? JsonConvert.DeserializeObject<Dictionary<string, JToken>>(File.ReadAllText(path))
                    : new Dictionary<string, JToken>();
            }

            public T GetValueOrDefault<T>(string key, T defaultValue)
            {
                lock (_values)
                    return _values.TryGetValue(key, out var value) ? value.ToObject<T>() : defaultValue;
            }

            public bool AddOrUpdateValue<T>(string key, T value)
            {
                lock (_values)
                {
                    // A null is stored as a JSON null, so Contains stays true and
                    // GetValueOrDefault no longer returns defaultValue; the package's Android
                    // store removes the key instead.
                    _values[key] = value == null ? JValue.CreateNull() : JToken.FromObject(value);
                    Directory.CreateDirectory(Path.GetDirectoryName(_path));
                    File.WriteAllText(_path, JsonConvert.SerializeObject(_values, Formatting.Indented));
                    return true;
                }
            }

            public bool Contains(string key)
            {
                lock (_values)
                    return _values.ContainsKey(key);
            }
        }
    }
}
