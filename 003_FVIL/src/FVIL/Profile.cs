using System;
using System.Collections.Generic;
using System.IO;

namespace FVIL
{
	/// <summary>
	/// INI file reader: <c>[Section]</c> lines and <c>Key=Value</c> lines; names compare without
	/// case, and lines starting with ';' or '#' are comments.
	/// </summary>
	public class Profile
	{
		private readonly Dictionary<string, Dictionary<string, string>> m_sections =
			new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);

		/// <summary>Reads the file; a missing file reads as empty.</summary>
		public Profile(string path)
		{
			if (string.IsNullOrEmpty(path) || !System.IO.File.Exists(path)) return;
			Dictionary<string, string> section = null;
			foreach (string raw in System.IO.File.ReadAllLines(path)) {
				string line = raw.Trim();
				if (line.Length == 0 || line[0] == ';' || line[0] == '#') continue;
				if (line[0] == '[' && line.EndsWith("]")) {
					string name = line.Substring(1, line.Length - 2).Trim();
					if (!m_sections.TryGetValue(name, out section)) {
						section = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
						m_sections.Add(name, section);
					}
					continue;
				}
				int eq = line.IndexOf('=');
				if (section == null || eq < 0) continue;
				string key = line.Substring(0, eq).Trim();
				if (!section.ContainsKey(key)) section.Add(key, line.Substring(eq + 1).Trim());
			}
		}

		/// <summary>Value of a key, or the default when the section or key is absent.</summary>
		public string GetValue(string section, string key, string defaultValue)
		{
			Dictionary<string, string> s;
			string v;
			if (section != null && key != null && m_sections.TryGetValue(section, out s) && s.TryGetValue(key, out v)) return v;
			return defaultValue;
		}
	}
}
