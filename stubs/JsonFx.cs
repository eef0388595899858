// Stand-in for JsonFx's JsonReader, which NuGet does not serve: Deserialize<T> only, by System.Text.Json.
using System.Text.Json;

namespace JsonFx.Json
{
    public class JsonReader
    {
        public static T Deserialize<T>(string value)
        {
            return JsonSerializer.Deserialize<T>(value, new JsonSerializerOptions { IncludeFields = true });
        }
    }
}
