// Stand-in for SimpleJSON (not SimpleJSON): JSON.Parse and read-only JSONNode lookups on System.Text.Json.
// A missing key or index gives a node that compares equal to null and stays missing when indexed.
using System.Text.Json;

namespace SimpleJSON
{
	public static class JSON
	{
		// Null or empty text gives null; malformed text throws.
		public static JSONNode Parse(string aJSON)
		{
			if (string.IsNullOrEmpty(aJSON)) return null;
			using (JsonDocument doc = JsonDocument.Parse(aJSON)) return new JSONNode(doc.RootElement.Clone());
		}
	}

	public class JSONNode
	{
		private static readonly JSONNode _Missing = new JSONNode(default(JsonElement));
		private readonly JsonElement _E;

		internal JSONNode(JsonElement e) { _E = e; }

		private JsonValueKind Kind { get { return _E.ValueKind; } }
		// Missing (Undefined) or JSON null.
		private bool IsNull { get { return Kind == JsonValueKind.Undefined || Kind == JsonValueKind.Null; } }

		public JSONNode this[string aKey]
		{
			get
			{
				JsonElement v;
				return Kind == JsonValueKind.Object && aKey != null && _E.TryGetProperty(aKey, out v) ? new JSONNode(v) : _Missing;
			}
		}

		public JSONNode this[int aIndex]
		{
			get { return Kind == JsonValueKind.Array && aIndex >= 0 && aIndex < _E.GetArrayLength() ? new JSONNode(_E[aIndex]) : _Missing; }
		}

		public int Count
		{
			get
			{
				if (Kind == JsonValueKind.Array) return _E.GetArrayLength();
				int n = 0;
				if (Kind == JsonValueKind.Object) foreach (JsonProperty p in _E.EnumerateObject()) n++;
				return n;
			}
		}

		// The text of a string, the invariant text of a number, true/false; "" otherwise.
		public string Value
		{
			get
			{
				switch (Kind)
				{
					case JsonValueKind.String: return _E.GetString();
					case JsonValueKind.Number: return _E.GetRawText();
					case JsonValueKind.True: return "true";
					case JsonValueKind.False: return "false";
					default: return string.Empty;
				}
			}
		}

		public static implicit operator string(JSONNode d) { return ReferenceEquals(d, null) || d.IsNull ? null : d.Value; }

		public static bool operator ==(JSONNode a, object b)
		{
			bool an = ReferenceEquals(a, null) || a.IsNull;
			JSONNode bn = b as JSONNode;
			bool bnull = b == null || (bn != null && bn.IsNull);
			if (an || bnull) return an && bnull;
			return ReferenceEquals(a, b) || (bn != null && a.ToString() == bn.ToString());
		}
		public static bool operator !=(JSONNode a, object b) { return !(a == b); }
		public override bool Equals(object obj) { return this == obj; }
		public override int GetHashCode() { return IsNull ? 0 : ToString().GetHashCode(); }

		// The node as JSON text ("" when missing).
		public override string ToString() { return Kind == JsonValueKind.Undefined ? string.Empty : _E.GetRawText(); }
	}
}
