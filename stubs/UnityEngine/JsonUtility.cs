// Stand-in for UnityEngine.JsonUtility (Unity engine): System.Text.Json over the serialized fields
// (public fields and [SerializeField] private ones; no properties), as Unity's serializer sees them.
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            IncludeFields = true,
            TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { FieldsOnly } }
        };

        static void FieldsOnly(JsonTypeInfo info)
        {
            if (info.Kind != JsonTypeInfoKind.Object) return;
            for (int i = info.Properties.Count - 1; i >= 0; i--)
                if (!(info.Properties[i].AttributeProvider is FieldInfo)) info.Properties.RemoveAt(i);
            foreach (FieldInfo f in info.Type.GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
            {
                if (f.GetCustomAttribute<SerializeField>() == null) continue;
                JsonPropertyInfo p = info.CreateJsonPropertyInfo(f.FieldType, f.Name);
                FieldInfo field = f;
                p.Get = o => field.GetValue(o);
                p.Set = (o, v) => field.SetValue(o, v);
                info.Properties.Add(p);
            }
        }

        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);

        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }
}
