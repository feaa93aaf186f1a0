/*
 * Converts between AppData trees and plain .NET values, query-style strings and tabular data sets.
 * GetAppData recursively wraps lists, object-keyed dictionaries and leaf values into TreeData
 * nodes, and ReadAppData walks a node back into Dictionary, List, string or null. The nested
 * Simple class reads a data set's "cols", "rows" and optional "pks" entries. Its array-building
 * ReShape turns each row into a column-keyed map and hands it to a callback. Every other overload
 * supplies a callback that files that map into a tree, typed list or nested dictionary keyed by
 * primary-key columns. Rows failing the shape checks are logged and skipped, and the pass
 * continues.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// AppData 데이터를 Context 사용하기 위한 유틸 클래스 
/// </summary>
public class UtilAppData
{
	public UtilAppData ()
	{

	}

	/// <summary>
	/// Json 파일로 저장 된 데이터를 불러옵니다.
	/// Context로 데이터를 관리 할 수 있도록 변환 할 수 있습니다.
	/// </summary>
	/// <returns>The json data.</returns>
	/// <param name="filePath">File path.</param>
	public static AppData LoadJsonData(string filePath)
	{
		// Stays null when the file is missing or when reading or parsing throws, so callers must
		// check for null.
		AppData appData = null;

		if (!System.IO.File.Exists(filePath))
		{
			return appData;
		}

		string text = System.IO.File.ReadAllText(filePath);
		// Any exception here is swallowed. If parsing succeeds but the dump throws, appData is
		// already set and the parsed data is still returned.
		try
		{
			appData = MiniJsonData.Deserialize(text);
			AppDataDump.DumpData(appData, null, "Develop");

		} catch {
			return appData;
		}

		return appData;
	}

	/// <summary>
	/// 배열만을 검색해 리스트로 변환해주는 함수 
	/// </summary>
	/// <returns>The array.</returns>
	/// <param name="data">Data.</param>
	public static string[] ConvertArray(AppData data)
	{
		// A non-array node gives null, not an empty array. Each element goes through AppData's
		// string cast.
		if(!data.isArray)
		{
			return null;
		}

		List<string> result = new List<string>();

		foreach (AppData row in data) {
			result.Add((string)row);
		}

		return result.ToArray();
	}

	/// <summary>
	/// Source형태의 데이터를 AppData 형식으로 변경 
	/// </summary>
	/// <returns>The app data.</returns>
	/// <param name="item">Item.</param>
	public static AppData GetAppData(object item)
	{
		// A null item gives an empty TreeData(null) node rather than null.
		AppData context = new TreeData(null);

		if(item == null)
		{
			return context;
		}

		// A List<string> is not a List<object>, so it is copied into one and re-dispatched to
		// reach the list overload below.
		if(item is List<string>)
		{
			return GetAppData(((List<string>) item).ConvertAll<object>(value => value));
		}

		// List<object>의 경우 List<string>으로 변환 될 수 있으므로 별도로 확인 한다 
		if( item is List<object>)
		{
			context = GetAppData(item as List<object>);
		}
		else if(item is IDictionary<object, object>)
		{
			// Only values typed as IDictionary<object, object> take the map path. Other generic
			// dictionaries do not match this interface and fall through to the leaf branch.
			context = GetAppData(item as IDictionary<object, object>);
		}
		else
		{
			// Any other value, including strings and numbers, becomes a leaf node.
			context = new TreeData(item);
		}
		return context;
	}

	/// <summary>
	/// 딕셔너리 형태로 가지고 있는 자료를 TreeData 형태로 변경 
	/// </summary>
	/// <returns>The app data.</returns>
	/// <param name="dictionary">Dictionary.</param>
	public static AppData GetAppData(IDictionary<object, object> dictionary)
	{
		TreeData context = new TreeData(null);

		if(dictionary == null)
		{
			return context;
		}

		foreach(KeyValuePair<object , object> data in dictionary)
		{
			// Keys are stored by their ToString text, so the keys 1 and "1" land on the same
			// entry.
			string key = data.Key.ToString();

			AppData value = GetAppData(data.Value);

			context[key] = value;
		}

		return context;
	}

	/// <summary>
	/// 문자열을 저장하는 배열(List<string/>)을 AppData 형식으로 변환 
	/// </summary>
	/// <returns>The array string.</returns>
	/// <param name="list">List.</param>
	public static AppData GetAppData(List<object> list)
	{
		// A null list yields an empty array node, not a null.
		AppData context = TreeData.Array;

		if(list == null)
		{
			return context;
		}

		for (int i =0; i < list.Count; i++)
		{
			// Assigning to index -1 is how this code appends an element to an array node. Elements
			// keep the list's order.
			context[-1] = GetAppData(list[i]);
		}

		return context;
	}

	/// <summary>
	/// AppData 형식 데이터 타입별 변환 
	/// </summary>
	/// <returns>The app data.</returns>
	/// <param name="appData">App data.</param>
	public static object ReadAppData(AppData appData)
	{
		// Type : Object 이므로 Link 걸어주지 않는다 
		if(appData.isMap)
		{
			Dictionary<object, object> dictionary = new Dictionary<object, object>();

			foreach(KeyValuePair<object, object> pair in appData)
			{
				// Recurses per value. Keys come back as strings, so a round trip through
				// GetAppData and this method changes non-string keys into strings.
				object value = ReadAppData((AppData) pair.Value);

				dictionary.Add(pair.Key.ToString(), value);
			}

			return dictionary;
		}
		// Type : List 이므로 Cast했을 때 발생할 문제 때문 Link 걸어주지 않는다 
		else if(appData.isArray)
		{
			List<object> list = new List<object>();

			foreach(AppData data in appData)
			{
				object value = ReadAppData(data);

				list.Add(value);
			}

			return list;
		}
		else if(appData.isNull)
		{
			return null;
		}

		// Anything that is not a map, an array or null is read back through AppData's string cast.
		return (string)appData;
	}

	/// <summary>
	/// Parses "k=v" pieces into a map node. With the defaults, "a=1&amp;b=2" gives {a:"1", b:"2"}.
	/// With arraySplitType ",", "a=1&amp;b=2,3" gives {a:"1", b:["2","3"]}.
	/// </summary>
	public static AppData GetAppDataParameter(string param, string splitType="&", string arraySplitType = "")
	{
		TreeData resultData = new TreeData(null);

		if(string.IsNullOrEmpty(param))
		{
			return resultData;
		}

		// ToCharArray makes every character of splitType a separate delimiter, so "&;" splits on
		// either '&' or ';'.
		char[] listTypeSplit = splitType.ToCharArray();
		char[] listSubTypeSplit = arraySplitType.ToCharArray();

		// Null or empty input returned early above, so param is non-empty here.
		string[] result = param.Split(listTypeSplit);

		foreach (string dataString in result)
		{
			// Whitespace around a piece is trimmed, and empty pieces such as those from "a=1&&b=2"
			// are skipped.
			string value = dataString.Trim();

			if(string.IsNullOrEmpty(value))
			{
				continue;
			}

			// The key is the text before the first '=' and the value the text after it up to any
			// second '='. For "a=1", key is "a" and value is "1".
			string[] dataSplit = value.Split('=');

			// key = value 
			string key = dataSplit[0];
			string keyValue = dataSplit[1];

			// 값 내부에 다시 배열 구분자를 사용한다 
			if(!string.IsNullOrEmpty(arraySplitType) &&
				keyValue.Contains(arraySplitType))
			{
				// The Contains test uses the whole arraySplitType string, but the split uses each
				// of its characters separately.
				string[] keyValueSplit = keyValue.Split(listSubTypeSplit);

				AppDebug.Log((keyValue + " count=" + keyValueSplit.Length), "Develop");

				AppData appArray = TreeData.Array;

				for(int i = 0; i < keyValueSplit.Length ; i++)
				{
					// Each element is stored as a string leaf in the order it appears.
					appArray[-1] = (TreeData) keyValueSplit[i];
				}

				resultData[key] = appArray;
			}
			else
			{
				resultData[key] = (TreeData) keyValue;
			}
		}

		return resultData;
	}

	/// <summary>
	/// Reverses GetAppDataParameter for flat maps: {a:"1", b:"2"} becomes "a=1&amp;b=2", in the
	/// map's enumeration order. A non-map node gives an empty string.
	/// </summary>
	public static string GetStringParameter(AppData paramData)
	{
		string result = string.Empty;

		if(!paramData.isMap)
		{
			return result;
		}

		List<string> paramList = new List<string>();

		foreach (KeyValuePair<object, object> dataPair in paramData) {
			// Each value goes through AppData's string cast. Nothing here escapes '=' or '&'
			// inside keys or values.
			paramList.Add(string.Format("{0}={1}", (string) dataPair.Key , (string) (AppData) dataPair.Value));
		}

		result = string.Join("&", paramList.ToArray());

		return result;
	}

	/// <summary>
	/// Walks a key path down the tree. ContentsKeys(data, "rows", 0) is true only if data has
	/// "rows" and data["rows"] has index 0. A null key returns false, and an empty key list returns
	/// true for any non-null data.
	/// </summary>
	public static bool ContentsKeys(AppData data, params object[] keys)
	{
		if(data == null)
		{
			return false;
		}

		AppData dataSet = data;

		foreach(object key in keys)
		{
			if(key == null)
			{
				return false;
			}

			// Only exact string and int keys are checked. A key of any other type leaves dataSet
			// unchanged and the walk goes on to the next key.
			if(key.GetType().Equals(typeof(string)) )
			{
				string dataKey = (string) key;

				if(!dataSet.ContainsKey(dataKey))
				{
					return false;
				}

				dataSet = dataSet[dataKey];
			}
			else if(key.GetType().Equals(typeof(int)))
			{
				int dataKey = (int) key;

				if(!dataSet.ContainsKey(dataKey))
				{
					return false;
				}

				dataSet = dataSet[dataKey];
			}
			else
			{
				// 확인 불가 
			}
		}

		return true;
	}

	/// <summary>
	/// DataSet 형태로 가지고 있는 자료를 다른 형태로 변환해줍니다.
	/// DataSet을 사용하면 로직 구현이 너무 복잡하고 보기에 어렵기 때문에 간단하게 사용 할 수 있도록 도와 주기 위한 내용입니다.
	/// 변환 된 결과 즉 AppData 원본을 활용하여 화면에 출력하면 DataSet 형태일 때 보다 소스코드가 적어지며 가독성도 좋아 집니다.
	/// </summary>
	public static class Simple
	{
		/// <summary>
		/// DataSet을 파라미터로 한 간단화 된 데이터 변경 
		/// </summary>
		/// <returns>The shape.</returns>
		/// <param name="dataSet">Data set.</param>
		public static AppData ReShape(AppData dataSet)
		{
			// Expects a data set map with "cols" and "rows". Without "pks" or with an empty one,
			// the result is the flat array of row maps.
			return ReShape(GetRows(dataSet), GetColumn(dataSet) , GetPKNames(dataSet));
		}

		private static Action<TreeData> m_treeDataHandler;

		/// <summary>
		/// DataSet -> 딕셔너리로 타입변경
		/// TreeData의 Map을 차례관계를 통해 이관.
		/// pk가 1개입니다.
		/// </summary>
		/// <returns>The shape.</returns>
		/// <param name="valRows">Value rows.</param>
		/// <param name="columnNames">Column names.</param>
		/// <param name="pkNames">Pk names.</param>
		public static AppData ReShape(AppData valRows, string[] columnNames, string[] pkNames = null)
		{
			// True only when at least one primary-key name is given.
			bool isPkNotNull = !(pkNames == null || pkNames.Length.Equals(0));

			// PrimaryKey가 하나도 없을 때 자동 생성을 요청 했을 때 
			if(!isPkNotNull)
			{
				// With no primary keys, the rows are only converted to maps and the array of maps
				// is returned; the empty callback does nothing.
				return ReShape(valRows , columnNames, (appData)=>
				{
				});
			}

			// pkNames 데이터가 columnnames에 존재 하는지 확인 
			if(isPkNotNull)
			{
				// Every primary-key name must be one of the column names, or nothing is built and
				// null is returned.
				foreach(string pk in pkNames)
				{
					if(System.Array.IndexOf(columnNames, pk) < 0)
					{
						UnityEngine.Debug.LogError("ColumnNames don't have pkName");
						return null;
					}
				}
			}

			TreeData dictList = TreeData.Map;

			// The array this call returns is discarded. The callback fills dictList as each row
			// map is made.
			ReShape(valRows, columnNames, (appData)=>
			{
				TreeData temp = dictList;

				// Func 문을 사용하면 해당 코드내에서 Control이 되지 않으므로 별도의 리소스를 활요
				for(int i = 0; i < pkNames.Length -1; i++)
				{
					// Every key except the last adds one level of nested maps, created on first
					// use. With pkNames ["a","b"] and a row having a="1" and b="x", the row ends
					// up at dictList["1"]["x"].
					string pk = pkNames[i];
					
					string key = (string) appData[pk];
					
					if(!temp.ContainsKey(key))
					{
						temp[key] = TreeData.Map;
					}

					temp = (TreeData) temp[key];
				}

				string lastPkName = pkNames[pkNames.Length - 1];

				string lastkPKey = (string) appData[lastPkName];

				// The last key's value stores the row map itself, so a later row with the same
				// full key path takes that place.
				temp[lastkPKey] = appData;
			});

			return dictList;
		}

		/// <summary>
		/// DataSet을 배열로 사용하는 함수 
		/// </summary>
		/// <returns>The shape.</returns>
		/// <param name="valRows">Value rows.</param>
		/// <param name="columnNames">Column names.</param>
		/// <param name="dataAction">Data action.</param>
		public static AppData ReShape(AppData valRows, string[] columnNames, Action<TreeData> dataAction)
		{
			// Every row must itself be an array whose length equals columnNames.Length. Other rows
			// are logged and skipped, and the rest are still processed.
			if(!valRows.isArray)
			{
				UnityEngine.Debug.LogError("valRow isn't type of array");
				return null;
			}

			TreeData arrayList = TreeData.Array;


			foreach(AppData row in valRows)
			{
				if(!row.isArray)
				{
					UnityEngine.Debug.LogError("valRow isn't type of array");
					continue;
				}

				if(row.Count != columnNames.Length)
				{
					UnityEngine.Debug.LogError("Mismatch columnNames.Length and row.length");
					continue;
				}

				// TreeData Dictionary 
				TreeData appData = TreeData.Map;

				// key은 ColumnName 이며 value 는 rowdata의 순번에 해당하는 값과 매칭되어 출력 되어 진다 
				int index = 0;
				// Columns pair with row cells by position. With columns ["id","name"], the row
				// ["7","red"] becomes {id:"7", name:"red"}.
				foreach(string columnKey in columnNames)
				{
					// Key와 Value Set
					appData[columnKey] = row[index];

					// index 번호 증가 
					index ++;
				}

				// 모든 데이터 컬럼과 값이 추가 된 Node를 LIST로 추가 한다 
				arrayList[-1] = appData;

				// The callback runs after the map is appended, once per accepted row in row order.
				// It never sees skipped rows.
				if(dataAction != null)
				{
					dataAction(appData);
				}
			}

			return arrayList;
		}

		/// <summary>
		/// DataSet -> List<T> 객체 리스트로 타입 변경
		/// </summary>
		/// <returns>The shape list.</returns>
		/// <param name="dataSet">Data set.</param>
		/// <typeparam name="TD">The 1st type parameter.</typeparam>
		public static IList<TD> ReShapeList<TD>(AppData dataSet) where TD : class
		{
			// Ignores "pks", so every accepted row gives one element in row order.
			return ReShapeList<TD>(GetRows(dataSet), GetColumn(dataSet));
		}

		/// <summary>
		/// DataSet -> 객체 리스트로 타입변경
		/// </summary>
		/// <returns>The shape list.</returns>
		/// <param name="valRows">Value rows.</param>
		/// <param name="columnNames">Column names.</param>
		/// <typeparam name="TD">The 1st type parameter.</typeparam>
		public static IList<TD> ReShapeList<TD>(AppData valRows, string[] columnNames) where TD : class
		{
			// Each TD is built by passing the row map to TD's constructor through CreateInstance.
			IList<TD> result = new List<TD>();

			ReShape(valRows, columnNames, (appData)=>
			{
				TD temp = CreateInstance<TD>(appData);

				result.Add(temp);
			});

			return result;
		}

		/// <summary>
		/// DataSet을 딕셔너리로 변환 -> 1개 키.
		/// </summary>
		/// <returns>The shape list.</returns>
		/// <param name="dataSet">Data set.</param>
		/// <typeparam name="TD">The 1st type parameter.</typeparam>
		/// <typeparam name="T1">The 2nd type parameter.</typeparam>
		public static IDictionary<T1, TD> ReShape<TD, T1>(AppData dataSet) 
			where TD : class
			where T1 : struct
		{
			return ReShape<TD, T1>(GetRows(dataSet), GetColumn(dataSet), GetPKNames(dataSet));
		}

		/// <summary>
		/// DataSet을 딕셔너리로 변환 -> 1개 키.
		/// </summary>
		/// <returns>The shape.</returns>
		/// <param name="valRows">Value rows.</param>
		/// <param name="columnNames">Column names.</param>
		/// <param name="pkNames">Pk names.</param>
		/// <typeparam name="TD">The 1st type parameter.</typeparam>
		/// <typeparam name="T1">The 2nd type parameter.</typeparam>
		public static IDictionary<T1, TD> ReShape<TD, T1>(AppData valRows, string[] columnNames, string[] pkNames) 
			where TD : class
			where T1 : struct
		{
			// Uses only pkNames[0]. A second row with the same key makes Dictionary.Add throw,
			// ending the whole pass.
			IDictionary<T1, TD> result = new Dictionary<T1, TD>();

			ReShape(valRows, columnNames, (appData)=>
			{
				// pkNames[index]에 해당하는 항목에 대한 값을 가져옴
				T1 appKey = CastKey<T1>((string) appData[pkNames[0]]);

				// 영구 저장 타입 변경 
				TD temp = CreateInstance<TD>(appData);

				// AppData값 Link
				result.Add(appKey, temp);
			});

			return result;
		}
			
		/// <summary>
		/// DataSet을 딕셔너리로 변환 -> 1개 키.
		/// List<T> 형식이 저장됩니다.
		/// </summary>
		/// <returns>The shape list.</returns>
		/// <param name="dataSet">Data set.</param>
		/// <typeparam name="TD">The 1st type parameter.</typeparam>
		/// <typeparam name="T1">The 2nd type parameter.</typeparam>
		public static IDictionary<T1, IList<TD>> ReShapeList<TD, T1>(AppData dataSet) 
			where TD : class where T1 : struct
		{
			return ReShapeList<TD, T1>(GetRows(dataSet), GetColumn(dataSet), GetPKNames(dataSet));
		}

		/// <summary>
		/// DataSet을 딕셔너리로 변환 -> 1개 키.
		/// List<T> 형식이 저장됩니다.
		/// </summary>
		/// <returns>The shape.</returns>
		/// <param name="valRows">Value rows.</param>
		/// <param name="columnNames">Column names.</param>
		/// <param name="pkNames">Pk names.</param>
		/// <typeparam name="TD">The 1st type parameter.</typeparam>
		/// <typeparam name="T1">The 2nd type parameter.</typeparam>
		public static IDictionary<T1, IList<TD>> ReShapeList<TD, T1>(AppData valRows, string[] columnNames, string[] pkNames) 
			where TD : class
			where T1 : struct
		{
			// Rows with the same first key are grouped into one list, kept in row order.
			IDictionary<T1, IList<TD>> result = new Dictionary<T1, IList<TD>>();

			ReShape(valRows, columnNames, (appData)=>
				{
					// pkNames[index]에 해당하는 항목에 대한 값을 가져옴
					T1 appKey = CastKey<T1>((string) appData[pkNames[0]]);

					// 영구 저장 타입 변경 
					TD temp = CreateInstance<TD>(appData);

					if(!result.ContainsKey(appKey))
					{
						result.Add(appKey, new List<TD>());
					}

					result[appKey].Add(temp);
				});

			return result;
		}

		/// <summary>
		/// DataSet을 딕셔너리로 변환 -> 2개 키.
		/// </summary>
		/// <returns>The shape.</returns>
		/// <param name="dataSet">Data set.</param>
		/// <typeparam name="TD">The 1st type parameter.</typeparam>
		/// <typeparam name="T1">The 2nd type parameter.</typeparam>
		/// <typeparam name="T2">The 3rd type parameter.</typeparam>
		public static IDictionary<T1, IDictionary<T2, TD>> ReShape<TD, T1, T2>(AppData dataSet)
			where TD : class
			where T1 : struct
			where T2 : struct
		{
			return ReShape<TD, T1, T2>(GetRows(dataSet), GetColumn(dataSet), GetPKNames(dataSet));
		}

		/// <summary>
		/// DataSet을 딕셔너리로 변환 -> 2개 키.
		/// </summary>
		/// <returns>The shape.</returns>
		/// <param name="valRows">Value rows.</param>
		/// <param name="columnNames">Column names.</param>
		/// <param name="pkNames">Pk names.</param>
		/// <typeparam name="TD">The 1st type parameter.</typeparam>
		/// <typeparam name="T1">The 2nd type parameter.</typeparam>
		/// <typeparam name="T2">The 3rd type parameter.</typeparam>
		public static IDictionary<T1, IDictionary<T2, TD>> ReShape<TD, T1, T2>(AppData valRows, string[] columnNames, string[] pkNames) 
			where TD : class
			where T1 : struct
			where T2 : struct
		{
			// Needs at least two primary-key names. The inner dictionary is created the first time
			// its first key appears, and a repeated pair of keys makes the inner Add throw.
			IDictionary<T1, IDictionary<T2, TD>> result = new Dictionary<T1, IDictionary<T2, TD>>();

			ReShape(valRows, columnNames, (appData)=>
				{
					// pkNames[0]에 해당하는 항목에 대한 값을 가져옴 
					T1 appKey = CastKey<T1>((string)appData[pkNames[0]]);

					// pkNames[1]에 해당하는 항목에 대한 값을 가져옴 
					T2 appChildKey = CastKey<T2>((string)appData[pkNames[1]]);

					// 영구 저장 타입 변경 
					TD temp = CreateInstance<TD>(appData);

					// 부모 키두 값 확인 
					if(!result.ContainsKey (appKey))
					{
						result.Add(appKey, new Dictionary<T2,TD>());
					}

					result[appKey].Add(appChildKey, temp);
				});

			return result;
		}

		/// <summary>
		/// DataSet을 딕셔너리로 변환 -> 3개 키.
		/// </summary>
		/// <returns>The shape.</returns>
		/// <param name="dataSet">Data set.</param>
		/// <typeparam name="TD">The 1st type parameter.</typeparam>
		/// <typeparam name="T1">The 2nd type parameter.</typeparam>
		/// <typeparam name="T2">The 3rd type parameter.</typeparam>
		/// <typeparam name="T3">The 4th type parameter.</typeparam>
		public static IDictionary<T1, IDictionary<T2, IDictionary<T3, TD>>> ReShape<TD, T1, T2, T3>(AppData dataSet)
			where TD : class
			where T1 : struct
			where T2 : struct
			where T3 : struct
		{
			return ReShape<TD, T1, T2, T3>(GetRows(dataSet), GetColumn(dataSet), GetPKNames(dataSet));
		}

		/// <summary>
		/// DataSet을 딕셔너리로 변환 -> 3개 키.
		/// </summary>
		/// <returns>The shape.</returns>
		/// <param name="valRows">Value rows.</param>
		/// <param name="columnNames">Column names.</param>
		/// <param name="pkNames">Pk names.</param>
		/// <typeparam name="TD">The 1st type parameter.</typeparam>
		/// <typeparam name="T1">The 2nd type parameter.</typeparam>
		/// <typeparam name="T2">The 3rd type parameter.</typeparam>
		/// <typeparam name="T3">The 4th type parameter.</typeparam>
		public static IDictionary<T1, IDictionary<T2, IDictionary<T3, TD>>> ReShape<TD, T1, T2, T3>(AppData valRows, string[] columnNames, string[] pkNames) 
			where TD : class
			where T1 : struct
			where T2 : struct
			where T3 : struct
		{
			// Needs at least three primary-key names, and builds a three-level dictionary in the
			// same way as the two-key version.
			IDictionary<T1, IDictionary<T2, IDictionary<T3, TD>>> result = new Dictionary<T1, IDictionary<T2, IDictionary<T3, TD>>>();

			ReShape(valRows, columnNames, (appData)=>
				{
					// pkNames[0]에 해당하는 항목에 대한 값을 가져옴 
					T1 appFirstPkey = CastKey<T1>((string)appData[pkNames[0]]);

					// pkNames[1]에 해당하는 항목에 대한 값을 가져옴 
					T2 appSecondPkey = CastKey<T2>((string)appData[pkNames[1]]);

					// pkNames[2]에 해당하는 항목에 대한 값을 가져옴 
					T3 appThirdPkey = CastKey<T3>((string)appData[pkNames[2]]);

					// 영구 저장 타입 변경 
					TD temp = CreateInstance<TD>(appData);

					// 부모 키에 대한 항목이 있는지 검사 
					if(! result.ContainsKey(appFirstPkey))
					{
						// 순위 1에 대한 Key의 값이 Value로 이동 
						result.Add(appFirstPkey, new Dictionary<T2 ,IDictionary<T3, TD>>());
					}

					// 순위 2번째 Key가 있는지 검사 
					if(!result[appFirstPkey].ContainsKey(appSecondPkey))
					{
						// 순위 2에 대한 Key의 값이 Value로 이동 
						result[appFirstPkey].Add(appSecondPkey, new Dictionary<T3, TD>() );
					}

					// 순위 3에 대한 Key의 값이 Value로 이동 
					result[appFirstPkey][appSecondPkey].Add(appThirdPkey, temp);
				});

			return result;
		}

		/// <summary>
		/// key 문자열의 값을 T 형식으로 변환합니다.
		/// </summary>
		/// <returns>The key.</returns>
		/// <param name="key">Key.</param>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		static T CastKey<T>(string key)
		{
			// Only int gets parsed, so "42" becomes 42. For any other T the string object itself
			// is cast to T.
			System.Type type = typeof(T);

			object result = key;

			if(type.Equals(typeof(int)))
			{
				result = int.Parse(key);
			}

			return (T) result;
		}

		/// <summary>
		/// 특정 객체를 자동을 생성해줍니다.
		/// </summary>
		/// <returns>The instance.</returns>
		/// <param name="data">Data.</param>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		static T CreateInstance<T>(AppData data)
		{
			// Activator looks for a constructor of T that accepts the single AppData argument.
			return (T) System.Activator.CreateInstance(typeof(T), data);
		}

		/// <summary>
		/// ColumnNames 가져오기 
		/// </summary>
		/// <returns>The names.</returns>
		/// <param name="dataSet">Data set.</param>
		public static string[] GetColumn(AppData dataSet)
		{
			// Reads column names from the "cols" array. A non-array value yields null.
			return UtilAppData.ConvertArray(dataSet["cols"]);
		}

		/// <summary>
		/// PKNames 가져오기 
		/// </summary>
		/// <returns>The pk names.</returns>
		/// <param name="dataSet">Data set.</param>
		public static string[] GetPKNames(AppData dataSet)
		{
			// Primary keys are optional: a missing "pks" entry gives an empty array, which ReShape
			// treats as no keys.
			if(dataSet.ContainsKey("pks"))
			{
				return UtilAppData.ConvertArray(dataSet["pks"]);
			}
			else
			{
				return new string[0];
			}
		}

		/// <summary>
		/// Rows 가져오기 
		/// </summary>
		/// <returns>The rows.</returns>
		/// <param name="dataSet">Data set.</param>
		public static AppData GetRows(AppData dataSet)
		{
			return dataSet["rows"];
		}
	}
}
