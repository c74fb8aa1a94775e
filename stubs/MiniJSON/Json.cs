// Stand-in for MiniJSON (MiniJSON.Json): the same object shapes, with System.Text.Json doing the parsing and writing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace MiniJSON {
	public static class Json {
		/// <summary>
		/// Objects become Dictionary&lt;string, object&gt;, arrays List&lt;object&gt;, whole numbers long,
		/// other numbers double, plus string, bool and null. Text that is not JSON gives null.
		/// </summary>
		public static object Deserialize(string json) {
			if (json == null) {
				return null;
			}
			try {
				using (JsonDocument document = JsonDocument.Parse(json)) {
					return Read(document.RootElement);
				}
			} catch (JsonException) {
				return null;
			}
		}

		/// <summary>
		/// Writes dictionaries, lists, strings, numbers, bools and null as JSON; any other object is
		/// written as its ToString() text. Characters such as '+' and '/' are kept as they are.
		/// </summary>
		public static string Serialize(object obj) {
			JsonWriterOptions options = new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
			using (MemoryStream stream = new MemoryStream()) {
				using (Utf8JsonWriter writer = new Utf8JsonWriter(stream, options)) {
					Write(writer, obj);
				}
				return Encoding.UTF8.GetString(stream.ToArray());
			}
		}

		private static object Read(JsonElement element) {
			switch (element.ValueKind) {
				case JsonValueKind.Object:
					Dictionary<string, object> table = new Dictionary<string, object>();
					foreach (JsonProperty property in element.EnumerateObject()) {
						table[property.Name] = Read(property.Value);
					}
					return table;
				case JsonValueKind.Array:
					List<object> list = new List<object>();
					foreach (JsonElement item in element.EnumerateArray()) {
						list.Add(Read(item));
					}
					return list;
				case JsonValueKind.String:
					return element.GetString();
				case JsonValueKind.Number:
					string raw = element.GetRawText();
					if (raw.IndexOfAny(new[] { '.', 'e', 'E' }) < 0 && element.TryGetInt64(out long whole)) {
						return whole;
					}
					return element.GetDouble();
				case JsonValueKind.True:
					return true;
				case JsonValueKind.False:
					return false;
				default:
					return null;
			}
		}

		private static void Write(Utf8JsonWriter writer, object value) {
			switch (value) {
				case null:
					writer.WriteNullValue();
					break;
				case string text:
					writer.WriteStringValue(text);
					break;
				case char letter:
					writer.WriteStringValue(letter.ToString());
					break;
				case bool flag:
					writer.WriteBooleanValue(flag);
					break;
				case float single when float.IsFinite(single):
					writer.WriteNumberValue(single);
					break;
				case double number when double.IsFinite(number):
					writer.WriteNumberValue(number);
					break;
				case decimal money:
					writer.WriteNumberValue(money);
					break;
				case ulong big:
					writer.WriteNumberValue(big);
					break;
				case sbyte _:
				case byte _:
				case short _:
				case ushort _:
				case int _:
				case uint _:
				case long _:
					writer.WriteNumberValue(Convert.ToInt64(value, CultureInfo.InvariantCulture));
					break;
				// Enums are written as their numbers here. MiniJSON writes an enum as its name in
				// quotes, since a boxed enum matches none of its integer checks.
				case Enum _:
					writer.WriteNumberValue(Convert.ToInt64(value, CultureInfo.InvariantCulture));
					break;
				case IDictionary table:
					writer.WriteStartObject();
					foreach (DictionaryEntry entry in table) {
						writer.WritePropertyName(Convert.ToString(entry.Key, CultureInfo.InvariantCulture));
						Write(writer, entry.Value);
					}
					writer.WriteEndObject();
					break;
				// Any IEnumerable becomes an array here. MiniJSON makes arrays only of IList
				// values and writes other collections, such as a HashSet, as quoted ToString()
				// text.
				case IEnumerable list:
					writer.WriteStartArray();
					foreach (object item in list) {
						Write(writer, item);
					}
					writer.WriteEndArray();
					break;
				default:
					writer.WriteStringValue(Convert.ToString(value, CultureInfo.InvariantCulture));
					break;
			}
		}
	}
}
