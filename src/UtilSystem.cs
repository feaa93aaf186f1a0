/*
 * Static helpers for zero-padded, digit-grouped number strings, array merging, dictionary reversal
 * and null-tolerant lookup, add and remove, collection copying, a culture set to the Japanese
 * calendar, and camel-to-snake conversion. The methods keep no state and do not call one another;
 * the dictionary helpers return quietly on a null dictionary instead of throwing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using System;

public static class UtilSystem{

	/// <summary>
	/// 指定した文字数に足りない場合に先頭に指定した文字列を埋める
	/// </summary>
	/// <param name='value'>
	/// 変換したい値
	/// </param>
	/// <param name='length'>
	/// 最大文字数
	/// </param>
	/// <param name='separateLenth'>
	/// 何桁ごとに区切り文字で区切るか
	/// </param>
	/// <param name='delimiter'>
	/// 区切る文字列
	/// </param>
	/// <param name='fillString'>
	/// 文字数が足りない部分を補填する文字列
	/// </param>
	/// <param name='addDelimterCount'>
	/// 区切り文字を文字数に含めるか
	/// </param>
	public static string GetLeadingAndSeparatFormatValue(int value, int length, int separateLenth = 3, string delimiter=",", string fillString="0", bool addDelimterCount = false)
	{
		var strNum = value.ToString();
		var isNegative = value < 0;
		if(isNegative)
		{
			strNum = strNum.Substring(1);
		}
		var result = string.Empty;
		var inplaceCount = 0;
		// Builds the string right to left: pass i takes the i-th character from the end, or
		// fillString once the number runs out, so a longer number keeps only its rightmost
		// characters. Value 12345 with length 6 gives 5, 45, 345, 2,345, 12,345, then 012,345.
		for(int i = 0; i < length; i++)
		{
			var tmpStr = fillString;
			if(i < strNum.Length)
			{
				tmpStr = strNum.Substring(strNum.Length - (i + 1), 1);
			}
			result = tmpStr + result;
			inplaceCount++;

			if(inplaceCount >= separateLenth)
			{
				// With addDelimterCount set, the delimiter uses up one of the length slots, so the
				// same call gives 12,345.
				if(addDelimterCount)
				{
					length--;
				}
				// No delimiter is written after the final pass, so the result never starts with
				// one.
				if(i < length - 1)
				{
					result = delimiter + result;
					inplaceCount = 0;
				}
			}
		}
		return isNegative ? "-" + result : result;
	}

	/// <summary>
	/// 配列を結合して新たな配列を返す
	/// </summary>
	public static T[] ArrayMarge<T>(this T[] t1, T[] t2)
	{
		var list = new List<T>();
		list.AddRange(t1);
		list.AddRange(t2);
		return list.ToArray();
	}

	/// <summary>
	/// キーと値を反転した辞書クラスに変換
	/// </summary>
	public static IDictionary<T1, T2> DictionaryReverse<T1, T2>(IDictionary<T2, T1> val)
	{
		var dic = new Dictionary<T1, T2>();
		foreach(var data in val)
		{
			// Add throws ArgumentException when two entries share a value, since that value
			// becomes a duplicate key.
			dic.Add(data.Value, data.Key);
		}
		return dic;
	}

	/// <summary>
	/// 上書きチェック機能付きの辞書に値を追加する
	/// （上書き指定でない場合、キーが存在する場合はスキップ、値が同じだのような調整は行わない）
	/// </summary>
	public static void DictionaryAdd<T1, T2>(IDictionary<T1, T2> dic, T1 key, T2 val, bool isOverwrite = false)
	{
		if(dic == null)
		{
			return;
		}

		if(!dic.ContainsKey(key))
		{
			dic.Add(key, val);
		}
		else if(isOverwrite)
		{
			dic[key] = val;
		}
	}

	/// <summary>
	/// 指定したキーを辞書から外す。
	/// 存在しないキーなら何もしない。
	/// </summary>
	public static void DictionaryRemove<T1, T2>(IDictionary<T1, T2> dic, T1 key)
	{
		if(dic == null)
		{
			return;
		}

		if(dic.ContainsKey(key))
		{
			dic.Remove(key);
		}
	}

	/// <summary>
	/// Collectionをリストに詰め替え
	/// </summary>
	public static List<T> CastCollectionToList<T>(this ICollection<T> colec)
	{
		List<T> list = new List<T>();

		foreach(var data in colec)
		{
			list.Add(data);
		}

		return list;
	}

	/// <summary>
	/// 存在チェック付き辞書アクセス
	/// 存在しない場合は引数のnullValを返すすけど、指定しない場合はnullが返される
	/// </summary>
	public static T2 DictionaryGetValue<T1, T2>(IDictionary<T1, T2> dic, T1 key, T2 nullVal = default(T2))
	{
		if(dic == null)
		{
			return nullVal;
		}
		else if(dic.ContainsKey(key))
		{
			return dic[key];
		}

		return nullVal;
	}

	public static System.Globalization.CultureInfo GetCultureInfo(string encode)
	{
		// User overrides are off and the calendar becomes JapaneseCalendar; the setter throws if
		// the culture does not offer that calendar.
		return new System.Globalization.CultureInfo(encode, false){DateTimeFormat = {Calendar = new System.Globalization.JapaneseCalendar()}};
	}

    public static string CamelToSnake(string str)
    {
        // The first pass splits an acronym from the following word, and the second splits a
        // lower-case letter from a capital: HTTPServerName becomes http_server_name.
        var replacedStr = System.Text.RegularExpressions.Regex.Replace(str, "([A-Z]+)([A-Z][a-z])", "$1_$2");
        replacedStr = System.Text.RegularExpressions.Regex.Replace(replacedStr, "([a-z])([A-Z])", "$1_$2");
        return replacedStr.ToLower();
    }
}
