/*
 * Keeps section/key=value pairs in a plain text file and rereads the whole file on every call, so
 * separate instances on one path always see each other's writes. ReadString and WriteString both
 * rely on Find, which gives the key's line and the end of its section. WriteString rewrites the
 * entire file each time.
 */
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
				string[] lines = File.ReadAllLines(FileName);
				int end;
				int index = Find(lines, section, ident, out end);
				if (index >= 0)
				{
					// The value is everything after the first '=', trimmed, so "Left = 150" gives
					// "150".
					result = lines[index].Substring(lines[index].IndexOf('=') + 1).Trim();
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
			int end;
			int index = Find(lines, section, ident, out end);
			if (index >= 0)
			{
				// A found key is replaced in place, and any original spacing around '=' is lost.
				lines[index] = ident + "=" + value;
			}
			else
			{
				// A missing section is appended at the end, with the new key placed under it.
				if (end < 0)
				{
					lines.Add("[" + section + "]");
					end = lines.Count - 1;
				}
				// A new key goes right after the section's last non-empty line. For example,
				// writing Clock/Top into "[Clock]", "Left=100", "[Other]" inserts it at index 2,
				// before [Other].
				lines.Insert(end + 1, ident + "=" + value);
			}
			File.WriteAllLines(FileName, lines);
		}

		// Gives the line of the key in the section, or -1; end is the section's last non-empty line, or -1 when there is no such section.
		private static int Find(IList<string> lines, string section, string ident, out int end)
		{
			string current = null;
			end = -1;
			for (int i = 0; i < lines.Count; i++)
			{
				string text = lines[i].Trim();
				if (text.StartsWith("[") && text.EndsWith("]"))
				{
					// Section names are trimmed inside the brackets and compared with ==, so the
					// match is case-sensitive.
					current = text.Substring(1, text.Length - 2).Trim();
				}
				else if (current == section && text.Contains("=") && text.Substring(0, text.IndexOf('=')).Trim() == ident)
				{
					return i;
				}
				// The header itself counts as non-empty, so a section with no keys ends at its
				// header line.
				if (current == section && text.Length > 0)
				{
					end = i;
				}
			}
			return -1;
		}
	}
}
