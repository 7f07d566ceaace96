/*
 * Checks that EncryptionHelper turns mixed Chinese and ASCII text into something different and
 * decrypts it back unchanged. It also checks that the empty string maps to itself both ways.
 */
using ReadWriteIni;
using Xunit;

namespace Clock.Tests
{
	public class EncryptionHelperTests
	{
		[Fact]
		public void EncryptThenDecrypt_GivesTextBack()
		{
			string text = "概念时钟 Clock 2.1";

			string encrypted = EncryptionHelper.EncryptString(text);

			Assert.NotEqual(text, encrypted);
			Assert.Equal(text, EncryptionHelper.DecryptString(encrypted));
			Assert.Equal("", EncryptionHelper.EncryptString(""));
			Assert.Equal("", EncryptionHelper.DecryptString(""));
		}
	}
}
