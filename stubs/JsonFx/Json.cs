// Stand-in for JsonFx.Json: JsonReader and JsonWriter hand on to Newtonsoft.Json; JsonIgnore honoured.
using System;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace JsonFx.Json
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class JsonIgnoreAttribute : Attribute { }

    public static class JsonWriter
    {
        public static string Serialize(object value) => JsonConvert.SerializeObject(value, JsonReader.Settings);
    }

    public static class JsonReader
    {
        /// <summary>Public fields and properties; enums by name; null written; missing members keep their defaults; lists replaced, not appended to.</summary>
        internal static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            ContractResolver = new Resolver(),
            Converters = { new StringEnumConverter() },
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            DateParseHandling = DateParseHandling.None,
        };

        public static T Deserialize<T>(string value) => JsonConvert.DeserializeObject<T>(value, Settings);

        class Resolver : DefaultContractResolver
        {
            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization ms)
            {
                var p = base.CreateProperty(member, ms);
                if (member.IsDefined(typeof(JsonIgnoreAttribute), true)) p.Ignored = true;
                return p;
            }
        }
    }
}
