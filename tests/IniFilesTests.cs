/*
 * Exercises IniFiles against temporary files, covering both reading back values and the exact
 * layout on disk.
 */
using System.IO;
using ReadWriteIni;
using Xunit;

namespace Clock.Tests
{
	public class IniFilesTests
	{
		[Fact]
		public void WrittenKeysReadBackFromANewInstance()
		{
			string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".ini");
			try
			{
				IniFiles ini = new IniFiles(path);
				ini.WriteString("Clock", "Left", "100");
				ini.WriteString("Other", "Left", "7");
				ini.WriteString("Clock", "Top", "200");
				// Writing an existing key again must overwrite it, not add a duplicate.
				ini.WriteString("Clock", "Left", "150");

				// A fresh instance shows that the values come from the file, not from object
				// state.
				IniFiles again = new IniFiles(path);
				Assert.Equal("150", again.ReadString("Clock", "Left", ""));
				Assert.Equal("200", again.ReadString("Clock", "Top", ""));
				Assert.Equal("7", again.ReadString("Other", "Left", ""));
				// The Top key is expected inside [Clock], ahead of [Other], because new keys
				// follow their section's last line.
				Assert.Equal(new[] { "[Clock]", "Left=150", "Top=200", "[Other]", "Left=7" }, File.ReadAllLines(path));
				Assert.Equal("d", again.ReadString("Clock", "Width", "d"));
				Assert.Equal("d", again.ReadString("Missing", "Left", "d"));
			}
			finally
			{
				File.Delete(path);
			}
		}

		[Fact]
		public void MissingFile_GivesDefault()
		{
			// Only reading takes place, so no file is ever created and nothing needs deleting.
			IniFiles ini = new IniFiles(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".ini"));

			Assert.Equal("d", ini.ReadString("Clock", "Left", "d"));
		}
	}
}
