using System;
using System.Security.Cryptography;
using System.Text;

namespace MsgViewer
{
	/// <summary>
	/// Encrypts the config file's entries, one Base64 line each: AES-GCM with a key derived from the
	/// key string, nonce and tag in front. Decrypt throws on a line that is not such ciphertext.
	/// </summary>
	public static class Security
	{
		const int NonceSize = 12;
		const int TagSize = 16;

		public static string Encrypt(string plainText, string key)
		{
			byte[] plain = Encoding.UTF8.GetBytes(plainText);
			byte[] data = new byte[NonceSize + TagSize + plain.Length];
			RandomNumberGenerator.Fill(data.AsSpan(0, NonceSize));
			using (AesGcm aes = new AesGcm(DeriveKey(key), TagSize))
			{
				aes.Encrypt(data.AsSpan(0, NonceSize), plain, data.AsSpan(NonceSize + TagSize), data.AsSpan(NonceSize, TagSize));
			}
			return Convert.ToBase64String(data);
		}

		public static string Decrypt(string cipherText, string key)
		{
			byte[] data = Convert.FromBase64String(cipherText);
			byte[] plain = new byte[data.Length - NonceSize - TagSize];
			using (AesGcm aes = new AesGcm(DeriveKey(key), TagSize))
			{
				aes.Decrypt(data.AsSpan(0, NonceSize), data.AsSpan(NonceSize + TagSize), data.AsSpan(NonceSize, TagSize), plain);
			}
			return Encoding.UTF8.GetString(plain);
		}

		static byte[] DeriveKey(string key) => SHA256.HashData(Encoding.UTF8.GetBytes(key));
	}
}
