using System;
using System.Security.Cryptography;
using System.Text;

namespace PrivoLix.StyleGuard.Core
{
	/// <summary>
	/// Decryption of the activation tokens the server returns
	/// ("collection id|expiry|activation key|machine name|activation date").
	/// </summary>
	public static class RijndaelAlgorithm
	{
		/// <summary>
		/// The publisher's token key. It is not part of this source and none is made up, so it is
		/// empty and no token decrypts: activation is refused.
		/// </summary>
		private static readonly byte[] TokenKey = Array.Empty<byte>();

		/// <summary>
		/// Decrypts a Base64 token: a 16-byte IV followed by AES-CBC cipher text. useHashing takes
		/// the SHA-256 of the key as the AES key. Throws when the token cannot be decrypted.
		/// </summary>
		public static string Decrypt(string token, bool useHashing)
		{
			byte[] data = Convert.FromBase64String(token);
			if (TokenKey.Length == 0)
			{
				throw new CryptographicException("The activation token cannot be decrypted: no token key is available.");
			}
			using (Aes aes = Aes.Create())
			{
				aes.Key = useHashing ? SHA256.HashData(TokenKey) : TokenKey;
				return Encoding.UTF8.GetString(aes.DecryptCbc(data.AsSpan(16), data.AsSpan(0, 16)));
			}
		}
	}
}
