// Stands in for JsonFx's JsonFx.Json.JsonWriter: writes a value (lists, dictionaries, strings, numbers,
// objects with their public fields and properties) as JSON text through System.Text.Json, leaving
// non-ASCII text as it is.
using System.Text.Encodings.Web;
using System.Text.Json;

namespace JsonFx.Json
{
	public class JsonWriter
	{
		public static string Serialize(object value)
		{
			JsonSerializerOptions options = new JsonSerializerOptions();
			options.IncludeFields = true;
			options.Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping;
			return JsonSerializer.Serialize(value, value != null ? value.GetType() : typeof(object), options);
		}
	}
}
