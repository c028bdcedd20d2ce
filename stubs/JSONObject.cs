// Stand-in for the JSONObject library: parses with System.Text.Json into the fields the scripts
// read (list, keys, str, i).
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

public class JSONObject {
	public List<JSONObject> list;
	public List<string> keys;
	public string str;
	public long i;

	public JSONObject(string text, int maxDepth = -2, bool storeExcessLevels = false, bool strict = false)
		: this(JsonDocument.Parse(text).RootElement) { }

	private JSONObject(JsonElement element) {
		switch (element.ValueKind) {
			case JsonValueKind.Object:
				var properties = element.EnumerateObject().ToList();
				keys = properties.Select(p => p.Name).ToList();
				list = properties.Select(p => new JSONObject(p.Value)).ToList();
				break;
			case JsonValueKind.Array:
				list = element.EnumerateArray().Select(e => new JSONObject(e)).ToList();
				break;
			case JsonValueKind.String:
				str = element.GetString();
				break;
			case JsonValueKind.Number:
				i = element.TryGetInt64(out var whole) ? whole : (long)element.GetDouble();
				break;
		}
	}
}
