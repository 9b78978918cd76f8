// Stand-in for Unity's JsonUtility, on Newtonsoft.Json, with Unity's rules for what is written.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class JsonUtility
    {
        class UnityRules : DefaultContractResolver
        {
            static bool Writable(Type t)
            {
                if (t.IsArray) return Writable(t.GetElementType());
                // Lists and arrays may nest here, so a list of arrays gets written, while Unity's
                // serializer skips nested collections.
                if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Writable(t.GetGenericArguments()[0]);
                if (t == typeof(DateTime) || typeof(Object).IsAssignableFrom(t) || typeof(Delegate).IsAssignableFrom(t)) return false;
                if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal)) return true;
                if (t == typeof(Vector2) || t == typeof(Vector3) || t == typeof(Color)) return true;
                return t.IsSerializable && !typeof(IEnumerable).IsAssignableFrom(t);
            }

            protected override List<MemberInfo> GetSerializableMembers(Type t)
            {
                return t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .Where(f => (f.IsPublic || f.GetCustomAttribute<SerializeField>() != null) && !f.IsNotSerialized && Writable(f.FieldType))
                    .Cast<MemberInfo>().ToList();
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty p = base.CreateProperty(member, memberSerialization);
                p.Readable = p.Writable = true;
                if (p.PropertyType == typeof(string)) p.ValueProvider = new EmptyForNull(p.ValueProvider);
                return p;
            }
        }

        class EmptyForNull : IValueProvider
        {
            readonly IValueProvider inner;
            public EmptyForNull(IValueProvider inner) { this.inner = inner; }
            public object GetValue(object target) => inner.GetValue(target) ?? "";
            public void SetValue(object target, object value) => inner.SetValue(target, value);
        }

        static readonly JsonSerializerSettings settings = new JsonSerializerSettings()
        {
            ContractResolver = new UnityRules(),
            MissingMemberHandling = MissingMemberHandling.Ignore,
            ObjectCreationHandling = ObjectCreationHandling.Replace,
        };

        public static string ToJson(object obj, bool prettyPrint = false)
        {
            return JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, settings);
        }

        public static T FromJson<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json, settings);
        }
    }
}
