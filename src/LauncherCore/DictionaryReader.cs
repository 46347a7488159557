/*
 * Reads parsed JSON dictionaries without throwing when something is absent. A null dictionary or a
 * missing key gives null from GetString and GetDict and 0 from GetValue, and GetDict also gives
 * null when the value is not a nested dictionary.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace LauncherCore
{
	internal static class DictionaryReader
	{
		static private object Get(Dictionary<string, object> dict, string key)
		{
			object value;
			return dict != null && dict.TryGetValue(key, out value) ? value : null;
		}
		
		static public string GetString(Dictionary<string, object> dict, string key)
		{
			object value = Get(dict, key);
			return value != null ? Convert.ToString(value, CultureInfo.InvariantCulture) : null;
		}
		
		static public Dictionary<string, object> GetDict(Dictionary<string, object> dict, string key)
		{
			return Get(dict, key) as Dictionary<string, object>;
		}
		
		static public long GetValue(Dictionary<string, object> dict, string key)
		{
			// A present but non-numeric string still throws FormatException.
			return Convert.ToInt64(Get(dict, key), CultureInfo.InvariantCulture);
		}
	}
}
