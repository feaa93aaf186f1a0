/*
 * Base for data packs that load cached tables: a table name resolves to a file under the MAST or
 * SYS cache folder, and that file's text is decrypted and parsed into MiniJSON objects, optionally
 * wrapped as AppData.
 */
using System.IO;
using MiniJSON;
using UnityEngine;

public class DataPack
{
	protected string mstCachePath;
	protected string sysCachePath;

	protected DataPack()
	{
		this.mstCachePath = Application.temporaryCachePath + "/" + "MAST" + "/";
		this.sysCachePath = Application.temporaryCachePath + "/" + "SYS" + "/";
	}

	public string GetTablePath(string tableName) 
	{
		// Only the text before the first underscore picks the folder, e.g. "sys_x" reads from SYS
		// and "m_x" from MAST; any other prefix returns null.
		string[] groupS = tableName.Split('_');
		string group = groupS[0];

		if(group == "sys")
		{
			return Path.Combine(sysCachePath, gameConfig.cacheSysGroup[tableName]);
		}
		else if(group == "m")
		{
			return Path.Combine(mstCachePath, gameConfig.cacheMasterGroup[tableName]);
		}

		return null;
	}

	protected AppData GetLocalTableAppData(string tableName)
	{
		object miniJsonResult = GetLocalTableMiniJson(tableName);

		if(miniJsonResult == null){
			return null;
		}

		return new MiniJsonData(miniJsonResult);
	}
		

	protected object GetLocalTableMiniJson(string tableName)
	{
		return GetLocalMiniJson(GetTablePath(tableName));
	}
		

	public bool IsMstExists(string fileName)
	{
		return File.Exists(Path.Combine(mstCachePath, fileName));
	}

	protected object GetLocalFileMiniJson(string fileName)
	{
		return GetLocalMiniJson(Path.Combine(mstCachePath, fileName));
	}


	// 암호화 된 파일을 읽어 복호화한 뒤 MiniJson 오브젝트로 반환.
	object GetLocalMiniJson(string path)
	{
		// A missing file or an empty one yields null, so GetLocalTableAppData treats both as no
		// data.
		if (!File.Exists(path)) {
			return null;
		}

		string textData = File.ReadAllText(path);

		if(textData == null || textData.Length == 0) 
		{
			return null;
		}

		textData = Utility.textDecryption(textData);

		return Json.Deserialize(textData);
	}
}
