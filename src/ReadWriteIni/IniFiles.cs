using System.Collections.Generic;
using System.IO;

namespace ReadWriteIni
{
	public class IniFiles
	{
		private readonly string FileName;

		public IniFiles(string fileName)
		{
			FileName = fileName;
		}

		public string ReadString(string section, string ident, string defaultValue)
		{
			string result = defaultValue;
			if (File.Exists(FileName))
			{
				string current = null;
				foreach (string line in File.ReadAllLines(FileName))
				{
					string text = line.Trim();
					if (text.StartsWith("[") && text.EndsWith("]"))
					{
						current = text.Substring(1, text.Length - 2).Trim();
					}
					else if (current == section && text.Contains("=") && text.Substring(0, text.IndexOf('=')).Trim() == ident)
					{
						result = text.Substring(text.IndexOf('=') + 1).Trim();
						break;
					}
				}
			}
			return result;
		}

		public void WriteString(string section, string ident, string value)
		{
			List<string> lines = new List<string>();
			if (File.Exists(FileName))
			{
				lines.AddRange(File.ReadAllLines(FileName));
			}
			string current = null;
			int end = -1;
			for (int i = 0; i < lines.Count; i++)
			{
				string text = lines[i].Trim();
				if (text.StartsWith("[") && text.EndsWith("]"))
				{
					current = text.Substring(1, text.Length - 2).Trim();
				}
				else if (current == section && text.Contains("=") && text.Substring(0, text.IndexOf('=')).Trim() == ident)
				{
					lines[i] = ident + "=" + value;
					File.WriteAllLines(FileName, lines);
					return;
				}
				if (current == section && text.Length > 0)
				{
					end = i;
				}
			}
			if (end < 0)
			{
				lines.Add("[" + section + "]");
				end = lines.Count - 1;
			}
			lines.Insert(end + 1, ident + "=" + value);
			File.WriteAllLines(FileName, lines);
		}
	}
}
