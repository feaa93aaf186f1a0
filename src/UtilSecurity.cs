/*
 * The cipher of the cache files and the MD5 of downloaded files. Text is encrypted with Rijndael
 * (256-bit key and block, CBC, zero padding, as Utility sets it up) and kept as Base64; decryption
 * drops the zero padding again.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Modes;
using Org.BouncyCastle.Crypto.Paddings;
using Org.BouncyCastle.Crypto.Parameters;

public static class UtilSecurity
{
	public class RijndaelSetting
	{
		public readonly byte[] key;
		public readonly byte[] iv;

		public RijndaelSetting(string in_key, string in_iv)
		{
			key = Encoding.UTF8.GetBytes(in_key);
			iv = Encoding.UTF8.GetBytes(in_iv);
		}
	}

	static byte[] Process(bool in_encrypt, byte[] in_data, RijndaelSetting in_setting)
	{
		var cipher = new PaddedBufferedBlockCipher(new CbcBlockCipher(new RijndaelEngine(256)), new ZeroBytePadding());
		cipher.Init(in_encrypt, new ParametersWithIV(new KeyParameter(in_setting.key), in_setting.iv));
		return cipher.DoFinal(in_data);
	}

	public static string EncryptionString(string in_text, RijndaelSetting in_setting)
	{
		return Convert.ToBase64String(Process(true, Encoding.UTF8.GetBytes(in_text), in_setting));
	}

	public static string DecryptionString(string in_text, RijndaelSetting in_setting)
	{
		return Encoding.UTF8.GetString(Process(false, Convert.FromBase64String(in_text), in_setting)).TrimEnd('\0');
	}

	public static string GetMD5Value(byte[] in_bytes)
	{
		StringBuilder sb = new StringBuilder();
		foreach (byte b in MD5.HashData(in_bytes))
		{
			sb.Append(b.ToString("x2"));
		}
		return sb.ToString();
	}
}
