/*
 * Turns text into an MD5 hex digest and encrypts or decrypts text with Triple DES; both cipher
 * methods build their algorithm through Create, so they share one key, mode and padding setup.
 */
using System;
using System.Security.Cryptography;
using System.Text;

public class ServerVerifyTool
{
	// The MD5 digest of the UTF-8 text, as lower-case hex.
	public static string MD5(string text)
	{
		using (System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create())
		{
			byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(text));
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < hash.Length; i++)
				sb.Append(hash[i].ToString("x2"));
			return sb.ToString();
		}
	}

	// Triple DES (ECB, PKCS7) with a 24-character key; the cipher text is Base64.
	public static string Encrypt3DES(string text, string key)
	{
		using (TripleDES des = Create(key))
		{
			byte[] data = Encoding.UTF8.GetBytes(text);
			return Convert.ToBase64String(des.CreateEncryptor().TransformFinalBlock(data, 0, data.Length));
		}
	}

	/// <summary>
	/// Reverses Encrypt3DES and needs the same key; the input must be Base64, else
	/// Convert.FromBase64String throws.
	/// </summary>
	public static string Decrypt3DES(string text, string key)
	{
		using (TripleDES des = Create(key))
		{
			byte[] data = Convert.FromBase64String(text);
			return Encoding.UTF8.GetString(des.CreateDecryptor().TransformFinalBlock(data, 0, data.Length));
		}
	}

	/// <summary>
	/// The key's UTF-8 bytes become the key, so their count must be one TripleDES accepts or the
	/// setter throws; ECB needs no IV.
	/// </summary>
	private static TripleDES Create(string key)
	{
		TripleDES des = TripleDES.Create();
		des.Key = Encoding.UTF8.GetBytes(key);
		des.Mode = CipherMode.ECB;
		des.Padding = PaddingMode.PKCS7;
		return des;
	}
}
