// Stands in for JsonFx's JsonFx.Json.JsonReader: reads JSON text through System.Text.Json into the plain
// values that JsonFx gives: an object is a Dictionary<string, object>; an array is a typed array when
// every element has the same type (Dictionary<string, object>[], string[], int[] ...), else object[];
// a number is an int, else a long, else a double; then string, bool and null.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace JsonFx.Json
{
	public class JsonReader
	{
		/// <summary>The JSON text as T; empty text gives default(T).</summary>
		public static T Deserialize<T>(string value)
		{
			if (string.IsNullOrWhiteSpace(value)) return default(T);
			JsonDocumentOptions options = new JsonDocumentOptions();
			options.AllowTrailingCommas = true;
			options.CommentHandling = JsonCommentHandling.Skip;
			object result;
			using (JsonDocument doc = JsonDocument.Parse(value, options))
				result = ToValue(doc.RootElement);
			if (result == null) return default(T);
			if (result is T) return (T)result;
			JsonSerializerOptions so = new JsonSerializerOptions();
			so.IncludeFields = true;
			return JsonSerializer.Deserialize<T>(value, so);
		}

		static object ToValue(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object:
					Dictionary<string, object> dic = new Dictionary<string, object>();
					foreach (JsonProperty p in e.EnumerateObject()) dic[p.Name] = ToValue(p.Value);
					return dic;
				case JsonValueKind.Array:
					List<object> items = new List<object>();
					foreach (JsonElement item in e.EnumerateArray()) items.Add(ToValue(item));
					return ToArray(items);
				case JsonValueKind.String:
					return e.GetString();
				case JsonValueKind.Number:
					int i;
					if (e.TryGetInt32(out i)) return i;
					long l;
					if (e.TryGetInt64(out l)) return l;
					return e.GetDouble();
				case JsonValueKind.True:
					return true;
				case JsonValueKind.False:
					return false;
				default:
					return null;
			}
		}

		static Array ToArray(List<object> items)
		{
			Type type = null;
			foreach (object item in items)
			{
				Type t = item != null ? item.GetType() : null;
				if (t == null || (type != null && t != type)) { type = typeof(object); break; }
				type = t;
			}
			if (type == null) type = typeof(object);
			Array array = Array.CreateInstance(type, items.Count);
			for (int i = 0; i < items.Count; i++) array.SetValue(items[i], i);
			return array;
		}
	}
}
