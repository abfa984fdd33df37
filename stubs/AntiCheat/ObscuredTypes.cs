// Stand-in for CodeStage.AntiCheat.ObscuredTypes: values held plain, read and written in JSON as their plain value.
using System;
using Newtonsoft.Json;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [JsonConverter(typeof(ObscuredConverter))]
    public struct ObscuredInt : IFormattable
    {
        int v;
        public static implicit operator ObscuredInt(int v) => new ObscuredInt { v = v };
        public static implicit operator int(ObscuredInt o) => o.v;
        public static ObscuredInt operator ++(ObscuredInt o) => o.v + 1;
        public static ObscuredInt operator --(ObscuredInt o) => o.v - 1;
        public override bool Equals(object o) => o is ObscuredInt x && x.v == v;
        public override int GetHashCode() => v.GetHashCode();
        public override string ToString() => v.ToString();
        public string ToString(string f, IFormatProvider p) => v.ToString(f, p);
    }

    [JsonConverter(typeof(ObscuredConverter))]
    public struct ObscuredLong : IFormattable
    {
        long v;
        public static implicit operator ObscuredLong(long v) => new ObscuredLong { v = v };
        public static implicit operator long(ObscuredLong o) => o.v;
        public static ObscuredLong operator ++(ObscuredLong o) => o.v + 1;
        public static ObscuredLong operator --(ObscuredLong o) => o.v - 1;
        public override bool Equals(object o) => o is ObscuredLong x && x.v == v;
        public override int GetHashCode() => v.GetHashCode();
        public override string ToString() => v.ToString();
        public string ToString(string f, IFormatProvider p) => v.ToString(f, p);
    }

    [JsonConverter(typeof(ObscuredConverter))]
    public struct ObscuredBool
    {
        bool v;
        public static implicit operator ObscuredBool(bool v) => new ObscuredBool { v = v };
        public static implicit operator bool(ObscuredBool o) => o.v;
        public override bool Equals(object o) => o is ObscuredBool x && x.v == v;
        public override int GetHashCode() => v.GetHashCode();
        public override string ToString() => v.ToString();
    }

    [JsonConverter(typeof(ObscuredConverter))]
    public sealed class ObscuredString
    {
        readonly string v;
        ObscuredString(string v) { this.v = v; }
        public static implicit operator ObscuredString(string v) => v == null ? null : new ObscuredString(v);
        public static implicit operator string(ObscuredString o) => o?.v;
        public override bool Equals(object o) => o is ObscuredString x && x.v == v;
        public override int GetHashCode() => v.GetHashCode();
        public override string ToString() => v;
    }

    /// <summary>Writes an obscured value as its plain value and reads it back from one.</summary>
    public class ObscuredConverter : JsonConverter
    {
        public override bool CanConvert(Type t) => true;

        public override void WriteJson(JsonWriter w, object o, JsonSerializer s) => w.WriteValue(o switch
        {
            ObscuredInt i => (int)i, ObscuredLong l => (long)l, ObscuredBool b => (bool)b, _ => (object)(string)(ObscuredString)o
        });

        public override object ReadJson(JsonReader r, Type t, object existing, JsonSerializer s)
        {
            if (r.TokenType == JsonToken.Null) return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (t == typeof(ObscuredInt)) return (ObscuredInt)s.Deserialize<int>(r);
            if (t == typeof(ObscuredLong)) return (ObscuredLong)s.Deserialize<long>(r);
            if (t == typeof(ObscuredBool)) return (ObscuredBool)s.Deserialize<bool>(r);
            return (ObscuredString)s.Deserialize<string>(r);
        }
    }
}
