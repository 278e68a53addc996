// Stand-in for UniParse's JSON helper: decodes JSON text into Hashtable (objects), ArrayList (arrays), string, double,
// bool and null. Malformed text throws.
using System.Collections;
using System.Text;
using System.Text.Json;

/// <summary>
/// Converts a System.Text.Json tree recursively into Hashtable, ArrayList and boxed scalars. Every
/// number becomes a double.
/// </summary>
public class JSON
{
	public static object JsonDecode(string json)
	{
		using (JsonDocument document = JsonDocument.Parse(json))
			return Convert(document.RootElement);
	}

	public static object JsonDecode(byte[] json)
	{
		return JsonDecode(Encoding.UTF8.GetString(json));
	}

	static object Convert(JsonElement element)
	{
		switch (element.ValueKind)
		{
		case JsonValueKind.Object:
			Hashtable table = new Hashtable();
			foreach (JsonProperty property in element.EnumerateObject())
				table[property.Name] = Convert(property.Value);
			return table;
		case JsonValueKind.Array:
			ArrayList list = new ArrayList();
			foreach (JsonElement item in element.EnumerateArray())
				list.Add(Convert(item));
			return list;
		case JsonValueKind.String:
			return element.GetString();
		case JsonValueKind.Number:
			return element.GetDouble();
		case JsonValueKind.True:
			return true;
		case JsonValueKind.False:
			return false;
		default:
			return null;
		}
	}
}
