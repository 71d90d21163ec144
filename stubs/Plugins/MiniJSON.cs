// Stand-in for MiniJSON (not MiniJSON): jsonEncode of dictionaries (Hashtable), lists, strings, numbers
// and booleans, on System.Text.Json.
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
		if (o is IEnumerable && !(o is string))
		{
			List<object> list = new List<object>();
			foreach (object e in (IEnumerable)o) list.Add(Plain(e));
			return list;
		}
		return o;
	}
}
