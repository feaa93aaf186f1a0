/*
 * Converts between byte arrays and hexadecimal text, while Encode and Decode return their input
 * unchanged.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

public static class DbDataUtil // 데이터 변환 Util .
{
	public static string Encode(string str)
	{
		return str;
	}

	public static string Decode(string str)
	{
		return str;
	}

	/// <summary>
	/// Writes two uppercase hex digits per byte, so {10, 255} becomes 0AFF and an empty array gives
	/// an empty string.
	/// </summary>
	public static string BytesToHexString(byte[] bytes)
	{
		StringBuilder hexString = new StringBuilder();

		for (int index = 0; index < bytes.Length; index++)
		{
			hexString.Append(bytes[index].ToString("X2"));
		}

		return hexString.ToString();
	}

	public static byte[] HexStringToBytes(string byteString)
	{
		if (byteString == null)
		{
			return null;
		}

		int count = byteString.Length;

		// An odd-length string is left-padded with 0, so ABC is read as 0ABC and yields 0x0A,
		// 0xBC.
		if (count % 2 == 1)
		{
			byteString = "0" + byteString;
			count += 1;
		}

		List<byte> byteList = new List<byte>();

		for (int index = 0; index < count - 1; index += 2)
		{
			string byteValue = byteString.Substring(index, 2);

			// A pair that is not two hex digits becomes a zero byte instead of throwing, which
			// keeps one output byte per pair.
			if (Regex.IsMatch(byteValue, @"^[0-9a-fA-F]{2}$"))
			{
				byteList.Add(Convert.ToByte(byteValue, 16));
			}
			else
			{
				byteList.Add(Convert.ToByte("00", 16));
			}
		}

		return byteList.ToArray();
	}
}
