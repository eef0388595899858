// Stand-in for the public-domain MiniJSON script, which NuGet does not serve: jsonEncode only, by System.Text.Json.
using System.Text.Json;

public class MiniJSON
{
    public static string jsonEncode(object json)
    {
        return JsonSerializer.Serialize(json);
    }
}
