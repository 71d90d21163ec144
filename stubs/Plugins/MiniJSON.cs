// Stand-in for MiniJSON (not MiniJSON): jsonEncode of dictionaries (Hashtable) of strings and numbers,
// on System.Text.Json.
using System.Collections;
using System.Collections.Generic;
using System.Text.Json;

public static class MiniJSON
{
	// The JSON text of the value, or null when it holds something JSON cannot carry.
	public static string jsonEncode(object json)
	{
		try
		{
			return JsonSerializer.Serialize(Plain(json));
		}
		catch (System.Exception)
		{
			return null;
		}
	}

	private static object Plain(object o)
	{
		IDictionary map = o as IDictionary;
		if (map != null)
		{
			Dictionary<string, object> d = new Dictionary<string, object>();
			foreach (DictionaryEntry e in map) d[e.Key.ToString()] = Plain(e.Value);
			return d;
		}
		return o;
	}
}
