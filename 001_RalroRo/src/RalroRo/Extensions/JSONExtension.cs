/*
 * Thin extension wrappers that hand objects and strings to KJson's JsonMapper for serializing and
 * parsing, passing escapeStrings through unchanged.
 */
using System;
using System.IO;
using System.Text;
using KJson;

namespace RalroRo.Extensions
{
    public static class JSONExtension
    {
        public static string ToJson<T>(this T t, bool escapeStrings = false)
        {
            return JsonMapper.ToJson(t, escapeStrings);
        }

        public static string ToJsonPretty<T>(this T t, bool escapeStrings = false)
        {
            return JsonMapper.ToJsonPretty(t, escapeStrings);
        }


        public static T FromJsonString<T>(this string json)
        {
            return JsonMapper.ToObject<T>(json);
        }

        public static object FromJsonString(this string json, Type type)
        {
            return JsonMapper.ToObject(json, type);
        }

        /// <summary>
        /// The string is a file path, not JSON text. The whole file is read as UTF-8 and the reader
        /// is disposed before returning, and a nonexistent file throws from the StreamReader
        /// constructor.
        /// </summary>
        public static T FromJson<T>(this string filename)
        {
            using (var reader = new StreamReader(filename, Encoding.UTF8))
                return JsonMapper.ToObject<T>(reader.ReadToEnd());
        }
    }
}
