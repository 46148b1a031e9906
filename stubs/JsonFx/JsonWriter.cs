// Replacement for JsonFx: JsonWriter.Serialize handed on to System.Text.Json (public fields included).
using System.Text.Encodings.Web;
using System.Text.Json;

namespace JsonFx.Json
{
    public class JsonWriter
    {
        private static readonly JsonSerializerOptions Options = new JsonSerializerOptions { IncludeFields = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        public static string Serialize(object value)
        {
            return JsonSerializer.Serialize(value, value == null ? typeof(object) : value.GetType(), Options);
        }
    }
}
