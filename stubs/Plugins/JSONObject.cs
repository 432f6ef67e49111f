// Stand-in for the JSONObject library: parses with System.Text.Json; this[string] (null when
// absent), this[int], str and GetField.
using System.Text.Json;

public class JSONObject
{
	readonly JsonElement element;

	public JSONObject(string text) : this(JsonDocument.Parse(text).RootElement) { }
	JSONObject(JsonElement element) { this.element = element; }

	public JSONObject this[string key]
	{
		get
		{
			return element.ValueKind == JsonValueKind.Object && element.TryGetProperty(key, out JsonElement v) ? new JSONObject(v) : null;
		}
	}

	public JSONObject this[int index]
	{
		get
		{
			return element.ValueKind == JsonValueKind.Array && index < element.GetArrayLength() ? new JSONObject(element[index]) : null;
		}
	}

	public JSONObject GetField(string key) { return this[key]; }

	public string str
	{
		// A non-string gives its raw JSON text here; the library fills str only for strings.
		get { return element.ValueKind == JsonValueKind.String ? element.GetString() : element.GetRawText(); }
	}

	public override string ToString() { return element.GetRawText(); }
}
