// Stand-in for KJson's JsonMapper: hands the work to System.Text.Json, with public fields included.
using System;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace KJson
{
    public static class JsonMapper
    {
        private static JsonSerializerOptions Options(bool pretty, bool escapeStrings)
        {
            var options = new JsonSerializerOptions { IncludeFields = true, WriteIndented = pretty };
            if (!escapeStrings)
            {
                options.Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping;
            }
            return options;
        }

        public static string ToJson(object obj, bool escapeStrings)
        {
            return System.Text.Json.JsonSerializer.Serialize(obj, obj != null ? obj.GetType() : typeof(object), Options(false, escapeStrings));
        }

        public static string ToJsonPretty(object obj, bool escapeStrings)
        {
            return System.Text.Json.JsonSerializer.Serialize(obj, obj != null ? obj.GetType() : typeof(object), Options(true, escapeStrings));
        }

        public static T ToObject<T>(string json)
        {
            return System.Text.Json.JsonSerializer.Deserialize<T>(json, Options(false, true));
        }

        public static object ToObject(string json, Type type)
        {
            return System.Text.Json.JsonSerializer.Deserialize(json, type, Options(false, true));
        }
    }
}
