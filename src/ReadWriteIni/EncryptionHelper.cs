/*
 * Symmetric string encryption: EncryptString turns UTF-8 text into DES ciphertext encoded as
 * Base64, and DecryptString reverses both steps with the same static key and IV, so a value only
 * round-trips between these two methods.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace ReadWriteIni
{
	internal class EncryptionHelper
	{
		/// <summary>
		/// Shared by both methods; DES needs an 8-byte key and an 8-byte IV, and changing either
		/// makes earlier ciphertext undecryptable.
		/// </summary>
		private static readonly byte[] ArrKey = new byte[]
		{
			1,
			2,
			3,
			4,
			5,
			6,
			7,
			8
		};
		private static readonly byte[] ArrIv = new byte[]
		{
			8,
			7,
			6,
			5,
			4,
			3,
			2,
			1
		};

		public static string DecryptString(string sString)
		{
			string result;
			// Null or empty input gives an empty string; otherwise malformed Base64 makes
			// Convert.FromBase64String throw FormatException, which is not caught.
			if (sString == null || string.Empty.Equals(sString))
			{
				result = string.Empty;
			}
			else
			{
				DESCryptoServiceProvider dESCryptoServiceProvider = new DESCryptoServiceProvider();
				byte[] buffer = Convert.FromBase64String(sString);
				MemoryStream memoryStream = new MemoryStream();
				CryptoStream cryptoStream = new CryptoStream(memoryStream, dESCryptoServiceProvider.CreateDecryptor(EncryptionHelper.ArrKey, EncryptionHelper.ArrIv), CryptoStreamMode.Write);
				cryptoStream.Write(buffer, 0, buffer.Length);
				// FlushFinalBlock writes the last padded block; without it the output would lack
				// its final bytes.
				cryptoStream.FlushFinalBlock();
				cryptoStream.Close();
				memoryStream.Close();
				// MemoryStream.ToArray still returns the buffer after Close, so reading it last
				// works.
				result = Encoding.UTF8.GetString(memoryStream.ToArray());
			}
			return result;
		}

		public static string EncryptString(string sString)
		{
			string result;
			// Empty input is returned unchanged, matching DecryptString's empty-in, empty-out
			// case.
			if (sString.Equals(string.Empty))
			{
				result = sString;
			}
			else
			{
				DESCryptoServiceProvider dESCryptoServiceProvider = new DESCryptoServiceProvider();
				byte[] bytes = Encoding.UTF8.GetBytes(sString);
				MemoryStream memoryStream = new MemoryStream();
				CryptoStream cryptoStream = new CryptoStream(memoryStream, dESCryptoServiceProvider.CreateEncryptor(EncryptionHelper.ArrKey, EncryptionHelper.ArrIv), CryptoStreamMode.Write);
				cryptoStream.Write(bytes, 0, bytes.Length);
				cryptoStream.FlushFinalBlock();
				cryptoStream.Close();
				memoryStream.Close();
				result = Convert.ToBase64String(memoryStream.ToArray());
			}
			return result;
		}
	}
}
