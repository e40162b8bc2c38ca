// Stand-in for the Realm package: Realm, an object store kept in memory, one per file path, and written to that
// file (as JSON) after every write, so what was stored is there again when the app starts the next time.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Realms.Exceptions;
using Realms.Weaving;

namespace Realms
{
    public class Realm : IDisposable
    {
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        private static readonly Dictionary<string, Realm> Open = new Dictionary<string, Realm>();
        private static readonly ConcurrentDictionary<Type, PropertyInfo[]> PersistedCache = new ConcurrentDictionary<Type, PropertyInfo[]>();

        private readonly string _path;
        private Dictionary<Type, List<RealmObject>> _tables = new Dictionary<Type, List<RealmObject>>();
        private ulong _schemaVersion;
        private int _writes;

        private Realm(string path) => _path = path;

        /// <summary>
        /// One store per path is shared by every caller on any thread, whereas the package confines
        /// each instance to the thread that got it.
        /// </summary>
        public static Realm GetInstance(RealmConfiguration config)
        {
            lock (Open)
            {
                if (Open.TryGetValue(config.DatabasePath, out var realm))
                    return realm;

                realm = new Realm(config.DatabasePath);
                if (File.Exists(realm._path))
                {
                    realm.Load();
                    if (realm._schemaVersion > config.SchemaVersion)
                        throw new RealmException($"Provided schema version {config.SchemaVersion} is less than last set version {realm._schemaVersion}.");
                    // The JSON file holds no free space, and it is rewritten below whatever the answer.
                    var size = (ulong)new FileInfo(realm._path).Length;
                    config.ShouldCompactOnLaunch?.Invoke(size, size);
                    if (realm._schemaVersion < config.SchemaVersion && config.MigrationCallback != null)
                    {
                        realm._writes++;
                        config.MigrationCallback(new Migration(realm), realm._schemaVersion);
                        realm._writes--;
                    }
                }

                realm._schemaVersion = config.SchemaVersion;
                realm.Save();
                Open[realm._path] = realm;
                return realm;
            }
        }

        public static void DeleteRealm(RealmConfiguration configuration)
        {
            lock (Open)
            {
                if (Open.Remove(configuration.DatabasePath, out var realm))
                    realm.Forget(realm._tables.Values.SelectMany(t => t));
                File.Delete(configuration.DatabasePath);
            }
        }

        // The file holds no free space, so compacting only rewrites an open store.
        public static bool Compact(RealmConfiguration config)
        {
            lock (Open)
            {
                if (Open.TryGetValue(config.DatabasePath, out var realm))
                    realm.Save();
                return true;
            }
        }

        // Closes the store for every holder: the next GetInstance reads the file again.
        public void Dispose()
        {
            lock (Open)
            {
                if (Open.TryGetValue(_path, out var realm) && realm == this)
                    Open.Remove(_path);
            }
        }

        /// <summary>
        /// Writes here nest by counting, and the file is written when the count drops back to zero;
        /// the package throws when a write is begun while one is already open on that instance.
        /// </summary>
        public Transaction BeginWrite()
        {
            lock (_tables)
                _writes++;
            return new Transaction(this);
        }

        public void Write(Action action)
        {
            using (var transaction = BeginWrite())
            {
                action();
                transaction.Commit();
            }
        }

        /// <summary>
        /// Returns a copy of the table as it is at the time of the call, unlike the package, whose
        /// query results are live and show later adds and removals.
        /// </summary>
        public IQueryable<T> All<T>() where T : RealmObject
        {
            lock (_tables)
                return Table(typeof(T)).Cast<T>().ToList().AsQueryable();
        }

        public T Find<T>(string primaryKey) where T : RealmObject => FindByKey<T>(primaryKey);

        public T Find<T>(long? primaryKey) where T : RealmObject => FindByKey<T>(primaryKey);

        // Adds the object and the objects it links to; with update, an object with the same primary key takes
        // the new values instead.
        public T Add<T>(T obj, bool update = false) where T : RealmObject
        {
            // This stub lets Add run with no write transaction open, unlike the package, which
            // throws when a store is changed outside a write transaction.
            lock (_tables)
            {
                if (obj.Realm == this)
                    return obj;

                var type = obj.GetType();
                var key = PrimaryKey(type);
                var existing = key == null ? null : Table(type).FirstOrDefault(o => KeyEquals(key.GetValue(o), key.GetValue(obj)));
                if (existing != null && !update)
                    throw new RealmException($"A {type.Name} with primary key {key.GetValue(obj)} is stored already.");

                var woven = type.GetCustomAttribute<WovenAttribute>();
                if (existing == null)
                {
                    Table(type).Add(obj);
                    obj.Realm = this;
                    obj.Removed = false;
                }

                if (existing == null && woven != null)
                    Helper(woven).CopyToRealm(obj, update, false);
                else
                {
                    foreach (var property in Persisted(type))
                    {
                        var value = Link(property.GetValue(obj), update);
                        if (existing != null)
                            Assign(existing, property, value);
                    }
                }

                Changed();
                return (T)(existing ?? obj);
            }
        }

        public void RemoveAll<T>() where T : RealmObject
        {
            // As in Add, no open write transaction is required here, though the package requires
            // one.
            lock (_tables)
            {
                var table = Table(typeof(T));
                Forget(table);
                table.Clear();
                Changed();
            }
        }

        internal void EndWrite()
        {
            lock (_tables)
            {
                _writes--;
                Changed();
            }
        }

        // Backing fields of get-only list properties, which the weaver would fill with an empty list.
        internal static IEnumerable<FieldInfo> ListFields(Type type) =>
            Persisted(type).Where(p => p.SetMethod == null && p.PropertyType.IsGenericType
                    && (p.PropertyType.GetGenericTypeDefinition() == typeof(IList<>) || p.PropertyType.GetGenericTypeDefinition() == typeof(List<>)))
                .Select(p => p.DeclaringType.GetField($"<{p.Name}>k__BackingField", Members))
                .Where(f => f != null);

        // What the store keeps of a model: its automatic properties and hand-woven ones, less those marked Ignored.
        internal static PropertyInfo[] Persisted(Type type) => PersistedCache.GetOrAdd(type, t => t.GetProperties(Members)
            .Where(p => p.DeclaringType != typeof(RealmObject) && p.GetIndexParameters().Length == 0
                && !p.IsDefined(typeof(IgnoredAttribute))
                && (p.IsDefined(typeof(WovenPropertyAttribute)) || p.DeclaringType.GetField($"<{p.Name}>k__BackingField", Members) != null))
            .ToArray());

        private T FindByKey<T>(object primaryKey) where T : RealmObject
        {
            var key = PrimaryKey(typeof(T)) ?? throw new RealmException($"{typeof(T).Name} has no primary key.");
            lock (_tables)
                return Table(typeof(T)).Cast<T>().FirstOrDefault(o => KeyEquals(key.GetValue(o), primaryKey));
        }

        private static PropertyInfo PrimaryKey(Type type) => Persisted(type).FirstOrDefault(p => p.IsDefined(typeof(PrimaryKeyAttribute)));

        private static bool KeyEquals(object a, object b) =>
            a is string || b is string ? Equals(a, b) : a != null && b != null && Convert.ToInt64(a) == Convert.ToInt64(b);

        private static IRealmObjectHelper Helper(WovenAttribute woven) => (IRealmObjectHelper)Activator.CreateInstance(woven.HelperType, true);

        private List<RealmObject> Table(Type type)
        {
            if (!_tables.TryGetValue(type, out var table))
                _tables[type] = table = new List<RealmObject>();
            return table;
        }

        private object Link(object value, bool update)
        {
            if (value is RealmObject linked)
                return Add(linked, update);
            if (value is IList list)
            {
                for (var i = 0; i < list.Count; i++)
                {
                    if (list[i] is RealmObject item && item.Realm != this)
                        list[i] = Add(item, update);
                }
            }
            return value;
        }

        private static void Assign(RealmObject target, PropertyInfo property, object value)
        {
            if (property.SetMethod != null)
                property.SetValue(target, value);
            else if (property.GetValue(target) is IList list && value is IList values && !ReferenceEquals(list, values))
            {
                list.Clear();
                foreach (var item in values)
                    list.Add(item);
            }
        }

        private void Forget(IEnumerable<RealmObject> objects)
        {
            foreach (var obj in objects)
            {
                obj.Realm = null;
                obj.Removed = true;
            }
        }

        private void Changed()
        {
            if (_writes == 0)
                Save();
        }

        private void Save()
        {
            lock (_tables)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(_path)));
                var file = new StoreFile { SchemaVersion = _schemaVersion, Tables = _tables };
                File.WriteAllText(_path + ".tmp", JsonConvert.SerializeObject(file, StoreFile.Settings));
                File.Move(_path + ".tmp", _path, true);
            }
        }

        private void Load()
        {
            StoreFile file;
            try
            {
                file = JsonConvert.DeserializeObject<StoreFile>(File.ReadAllText(_path), StoreFile.Settings);
            }
            catch (Exception e) when (e is JsonException || e is IOException)
            {
                throw new RealmException($"{_path} could not be read: {e.Message}", e);
            }

            _schemaVersion = file.SchemaVersion;
            _tables = file.Tables;
            var all = _tables.Values.SelectMany(t => t).ToList();
            foreach (var obj in all)
                obj.Realm = this;
            foreach (var obj in all)
            {
                var woven = obj.GetType().GetCustomAttribute<WovenAttribute>();
                if (woven != null)
                    Helper(woven).CopyToRealm(obj, false, false);
            }
        }
    }

    public sealed class Transaction : IDisposable
    {
        private Realm _realm;

        internal Transaction(Realm realm) => _realm = realm;

        public void Commit() => Dispose();

        // The objects are the stored ones, so there is nothing to roll back: ending a transaction writes the file.
        public void Dispose()
        {
            _realm?.EndWrite();
            _realm = null;
        }
    }

    public class RealmConfiguration
    {
        public delegate void MigrationCallbackDelegate(Migration migration, ulong oldSchemaVersion);

        public delegate bool ShouldCompactDelegate(ulong totalBytes, ulong bytesUsed);

        // A relative path is taken from the app's data folder (Personal, as on the phone; here $HOME/Documents).
        public RealmConfiguration(string optionalPath) =>
            DatabasePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.Create), optionalPath);

        public string DatabasePath { get; }

        public ulong SchemaVersion { get; set; }

        public MigrationCallbackDelegate MigrationCallback { get; set; }

        public ShouldCompactDelegate ShouldCompactOnLaunch { get; set; }
    }

    /// <summary>
    /// Offers only NewRealm; the package's Migration also gives OldRealm, the store as it was
    /// before the migration.
    /// </summary>
    public class Migration
    {
        internal Migration(Realm newRealm) => NewRealm = newRealm;

        public Realm NewRealm { get; }
    }
}
