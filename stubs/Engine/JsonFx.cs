// Stand-in for the JsonFx plug-in's reader: hands the text on to System.Text.Json (public fields included, names
// matched case-sensitively, numbers also read from strings).
using System.Text.Json;
using System.Text.Json.Serialization;

namespace JsonFx.Json
{
	public class JsonReader
	{
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true, NumberHandling = JsonNumberHandling.AllowReadingFromString };
		public static T Deserialize<T>(string value) { return JsonSerializer.Deserialize<T>(value, options); }
	}
}
