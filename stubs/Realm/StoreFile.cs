// Stand-in for the Realm package: the file format of the store, JSON with one table per model type. Links between
// stored objects are written once and referred to after that, so they come back as the same objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Realms
{
    internal class StoreFile
    {
        internal static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            PreserveReferencesHandling = PreserveReferencesHandling.Objects,
            ContractResolver = new StoredMembers(),
        };

        public ulong SchemaVersion { get; set; }

        [JsonConverter(typeof(TablesConverter))]
        public Dictionary<Type, List<RealmObject>> Tables { get; set; }

        // A model is written with what the store keeps of it, under the C# names, whatever its JSON attributes say.
        private class StoredMembers : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType) =>
                typeof(RealmObject).IsAssignableFrom(objectType)
                    ? Realm.Persisted(objectType).Cast<MemberInfo>().ToList()
                    : base.GetSerializableMembers(objectType);

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var property = base.CreateProperty(member, memberSerialization);
                if (member is PropertyInfo info && typeof(RealmObject).IsAssignableFrom(info.DeclaringType))
                {
                    property.PropertyName = info.Name;
                    property.Ignored = false;
                    property.Readable = true;
                    property.Writable = info.SetMethod != null;
                }
                return property;
            }
        }

        private class TablesConverter : JsonConverter<Dictionary<Type, List<RealmObject>>>
        {
            public override void WriteJson(JsonWriter writer, Dictionary<Type, List<RealmObject>> value, JsonSerializer serializer)
            {
                writer.WriteStartObject();
                foreach (var table in value)
                {
                    writer.WritePropertyName($"{table.Key.FullName}, {table.Key.Assembly.GetName().Name}");
                    serializer.Serialize(writer, table.Value);
                }
                writer.WriteEndObject();
            }

            // A table whose model type is gone is dropped.
            public override Dictionary<Type, List<RealmObject>> ReadJson(JsonReader reader, Type objectType,
                Dictionary<Type, List<RealmObject>> existingValue, bool hasExistingValue, JsonSerializer serializer)
            {
                var tables = new Dictionary<Type, List<RealmObject>>();
                while (reader.Read() && reader.TokenType == JsonToken.PropertyName)
                {
                    var type = Type.GetType((string)reader.Value);
                    reader.Read();
                    if (type == null)
                    {
                        reader.Skip();
                        continue;
                    }
                    var list = (IList)serializer.Deserialize(reader, typeof(List<>).MakeGenericType(type));
                    tables[type] = list.Cast<RealmObject>().ToList();
                }
                return tables;
            }
        }
    }
}
