using System.Collections.Generic;
using UnityEngine;

namespace Core.Localisation
{
	/// <summary>
	/// The game's strings, read from Resources/Localisation/Strings, one "key=value" a line. A key
	/// with no string gives the key itself.
	/// </summary>
	public static class TextManager
	{
		private const string STRINGS_PATH = "Localisation/Strings";

		private static Dictionary<string, string> s_strings;

		public static string Get(string key)
		{
			if (s_strings == null)
			{
				s_strings = new Dictionary<string, string>();
				foreach (string line in Resources.Load<TextAsset>(STRINGS_PATH).text.Split('\n'))
				{
					int equals = line.IndexOf('=');
					if (equals > 0)
					{
						s_strings[line.Substring(0, equals).Trim()] = line.Substring(equals + 1).TrimEnd('\r');
					}
				}
			}
			string text;
			return s_strings.TryGetValue(key, out text) ? text : key;
		}
	}
}
