// Stand-in for SimpleJSON (NuGet serves none): the members that the parsers call, handing on to System.Text.Json.
using System.Linq;
using System.Text.Json;

namespace SimpleJSON
{
	public class JSONNode
	{
		readonly JsonElement mElement;

		internal JSONNode(JsonElement element) { mElement = element; }

		// A key or index that is missing gives an empty node.
		public JSONNode this[string key]
		{
			get { return new JSONNode(mElement.ValueKind == JsonValueKind.Object && mElement.TryGetProperty(key, out JsonElement value) ? value : default); }
		}
		public JSONNode this[int index]
		{
			get { return new JSONNode(index >= 0 && index < Count && mElement.ValueKind == JsonValueKind.Array ? mElement[index] : default); }
		}

		public string Value
		{
			get
			{
				switch (mElement.ValueKind)
				{
					case JsonValueKind.String: return mElement.GetString();
					case JsonValueKind.Number:
					case JsonValueKind.True:
					case JsonValueKind.False: return mElement.GetRawText();
					default: return "";
				}
			}
		}

		public int Count
		{
			get
			{
				if (mElement.ValueKind == JsonValueKind.Array) return mElement.GetArrayLength();
				return mElement.ValueKind == JsonValueKind.Object ? mElement.EnumerateObject().Count() : 0;
			}
		}
	}

	public static class JSON
	{
		public static JSONNode Parse(string aJSON) { return new JSONNode(JsonDocument.Parse(aJSON).RootElement); }
	}
}
