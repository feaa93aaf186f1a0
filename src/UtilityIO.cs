/*
 * Keeps downloaded bytes and text under Application.temporaryCachePath and loads cached images
 * back as textures. Every byte save records an MD5 of the written data in a static in-memory
 * dictionary, and every delete removes that entry. CheckLocalMD5 compares a file against the
 * expected hash from Cache.sys, using the stored hash first and hashing the file only when needed.
 * Dictionary keys come from GetFileNameForMD5, so saves, deletes and checks must all map a path to
 * the same key.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System;

public static class UtilityIO
{
    public const string CACHE_VERSION_PARTITION = "=";

    /// <summary>
    /// Returns null when the file is missing or unreadable; otherwise LoadImage takes the texture
    /// size from the image data, so the 0x0 size given to the constructor is replaced.
    /// </summary>
    public static Texture2D GetLocalTexture(string file_path)
    {

        byte[] data = GetLocalData(file_path);

		if (data == null) {
			return null;
		}

		Texture2D texture = new Texture2D(0, 0, TextureFormat.PVRTC_RGBA4, false, false);
		texture.LoadImage(data);
		// Zero turns off anisotropic filtering for this texture.
		texture.anisoLevel = 0;
		return texture;
    }


    /// <summary>
    /// Read errors are logged and turned into null, so callers only need a null check.
    /// </summary>
    private static byte[] GetLocalData(string file_path)
    {
        if (!File.Exists(file_path))
        {
            return null;
        }

        byte[] data = null;
        try
        {
            data = File.ReadAllBytes(file_path);
        }
        catch (Exception e)
        {
			Messages.DebugLogError (e.Message);
            return null;
        }

        return data;
    }

    /// <summary>
    /// Only a positive version becomes a string, and GetCacheFileName returns the name unchanged,
    /// so the result is file_path + file_name; file_path is joined without a separator and needs
    /// its own trailing "/".
    /// </summary>
    public static bool CheckItemSaved(string file_path, string file_name, float version)
    {
        string sv = string.Empty;
        if (version > 0f)
        {
            sv = version.ToString();
        }
        return CheckItemSaved(file_path + GetCacheFileName(file_name, sv));
    }

	/// <summary>
	/// The name is relative to the cache folder, e.g. "img/a.png" checks
	/// temporaryCachePath/img/a.png.
	/// </summary>
	public static bool CheckItemSaved(string file_name)
	{
        Messages.DebugLog(Application.temporaryCachePath + "/" + file_name);

        return CheckLocalMD5(Application.temporaryCachePath + "/" + file_name);
    }

    /// <summary>
    /// 取得した情報のセーブ。
    /// </summary>
    /// <param name="file_name"></param>
    /// <param name="i_bytes"></param>
    public static void SaveGetObject(string file_name, byte[] i_bytes)
    {
        // An empty array writes nothing and records no hash.
        if (i_bytes.Length > 0)
        {
            //ディレクトリの状況を見る
            CheckPath(file_name);

            Messages.DebugLog("SaveGetObject:" + Application.temporaryCachePath + "/" + file_name);
            //セーブする
            File.WriteAllBytes(Application.temporaryCachePath + "/" + file_name, i_bytes);
            Messages.DebugLog("SaveGetObject::" + file_name);

            // The hash is taken from the bytes in memory, so a later check can match it without
            // reading the file again.
            SetLocalMD5(file_name, i_bytes);
        }
    }

    /// <summary>
    /// Unlike the byte overload, this records no hash, so CheckLocalMD5 will hash the file from
    /// disk.
    /// </summary>
    public static void SaveGetObject(string file_name, string save_text)
    {
        CheckPath(file_name);

        Messages.DebugLog("SaveGetObject:" + Application.temporaryCachePath + "/" + file_name);

        try
        {
            File.WriteAllText(Application.temporaryCachePath + "/" + file_name, save_text, Encoding.GetEncoding("Shift_JIS"));
        }
        catch (Exception e)
        {
			Messages.DebugLogError (e.ToString ());
            // Retries with File.WriteAllText's default UTF-8 when the Shift_JIS write fails.
            File.WriteAllText(Application.temporaryCachePath + "/" + file_name, save_text);
        }
    }

    public static void DeleatFile(string file_name, bool temp_flg)
    {
        string path;
        // When true, file_name is relative to the cache folder; when false, it is used as a full
        // path.
        if (temp_flg)
        {
            path = Application.temporaryCachePath + "/" + file_name;
        }
        else
        {
            path = file_name;
        }

        Messages.DebugLog(path + ":" + File.Exists(path));
        if (File.Exists(path))
        {
            File.Delete(path);
            DeleateLocalMD5(path);
        }
    }


    /// <summary>
    /// Creates the folders above a cache-relative name, e.g. "a/b/c.png" creates
    /// temporaryCachePath/a/b, with CreateDirectory building every missing level.
    /// </summary>
    private static void CheckPath(string file_name)
    {
        //ファイル名からディレクトリ以下がどうか
        string dir;

        try
        {
            Messages.DebugLog(file_name.Substring(0, file_name.LastIndexOf('/')));
            dir = file_name.Substring(0, file_name.LastIndexOf('/'));
        }
        catch
        {
            // A name with no "/" makes LastIndexOf return -1, Substring throws, and the file goes
            // in the cache root.
            dir = string.Empty;
        }

        if(dir.Length == file_name.Length)
        {
            dir = string.Empty;
        }
        string path = Application.temporaryCachePath + "/" + dir;
        try
        {
            //ディレクトリを作る
            Directory.CreateDirectory(path);
        }
        catch
        {
            Messages.DebugLog("failed create directory.");
        }
    }

    /// <summary>
    /// File.Delete does not throw for a missing file, so this also clears a stale hash entry.
    /// </summary>
    public static void DeleteFile(string in_path)
    {
        File.Delete(in_path);
        DeleateLocalMD5(in_path);
    }

    /// <summary>
    /// ディレクトリの削除
    /// </summary>
    /// <param name="targetDirectoryPath">削除したいディレクトリのパス</param>
    public static void DeleteDirectory(string targetDirectoryPath)
    {
        //ディレクトリが存在しなければ終了
        if (!Directory.Exists(targetDirectoryPath))
        {
            return;
        }

        //曲ストリーミングキャッシュディレクトリを記録しておく。
        var temp = PlayerPrefs.GetString("StreamingMusicCashDir");

        try
        {
            //ディレクトリ以外のすべてのファイルを削除
            string[] filePaths = Directory.GetFiles(targetDirectoryPath);
            foreach (string filePath in filePaths)
            {
                DeleteFile(filePath);
            }

            //ディレクトリの中のディレクトリに関して、再帰を呼ぶ。（ストリーミングキャッシュディレクトリ以外を削除する。）
            string[] directoryPaths = Directory.GetDirectories(targetDirectoryPath);
            foreach (string directoryPath in directoryPaths)
            {
                // Each recursive call catches its own exceptions, so a failing subfolder does not
                // stop its siblings.
                if (!Path.GetFileName(directoryPath).Equals(temp))
                {
                    DeleteDirectory(directoryPath);
                }
            }

            //曲ストリーミングキャッシュディレクトリとhashディレクトリは削除しない。
            if (!Path.GetFileName(targetDirectoryPath).Equals(temp) && !Path.GetFileName(targetDirectoryPath).Equals("hash"))
            {
                //ディレクトリを削除する
                Directory.Delete(targetDirectoryPath, false);
            }
        }
        catch (UnauthorizedAccessException)
        {
            return;
        }
        catch (System.Exception)
        {
            return;
        }
    }

    /// <summary>
    /// in_path is a full path. Its hash key is made by GetFileNameForMD5, which only strips the
    /// streaming or cache folder, so a persistentDataPath file is keyed by its full path.
    /// </summary>
    public static void SaveTempFile(string in_path, byte[] in_resource)
    {
        string dir;

        //ディレクトリ文字列生成
        try
        {
            dir = in_path.Substring(0, in_path.LastIndexOf('/'));
        }
        catch
        {
            dir = string.Empty;
        }
        //ディレクトリの存在チェック、なければ作成
        if (!Directory.Exists(dir))
        {
            Directory.CreateDirectory(dir);
        }
        //書き込み
        File.WriteAllBytes(in_path, in_resource);
        SetLocalMD5(in_path, in_resource);
    }

    /// <summary>
    /// Returns a path under persistentDataPath, not the cache folder. The directory name is joined
    /// directly to the file name, e.g. ("music/", "a.ogg") gives persistentDataPath/music/a.ogg.
    /// </summary>
    public static string GetTempPath(string in_directoryName, string in_fileName)
    {
        return GetTempRootPath() + "/" + in_directoryName + in_fileName;
    }

    //cacheのrootを取得
    private static string GetTempRootPath()
    {
        //cacheのパスを作成。
        return Application.persistentDataPath;
    }

    /// <summary>
    /// 取得したバージョンからキャッシュに保存するファイル名を取得。
    /// </summary>
    /// <param name="in_fileName">ファイル名</param>
    /// <param name="in_version">バージョンint</param>
    /// <returns>キャッシュに保存するファイル名</returns>
    public static string GetCacheFileName(string in_fileName, int in_version)
    {
		return GetCacheFileName(in_fileName, in_version.ToString ());
    }
    /// <summary>
    /// キャッシュに保存するファイル名を取得。
    /// </summary>
    /// <param name="in_fileName">ファイル名</param>
    /// <param name="in_version">バージョンString</param>
    /// <returns>キャッシュに保存するファイル名</returns>
    public static string GetCacheFileName(string in_fileName, string in_version)
    {
		// The version is not used, so every version of a file shares one cache name.
		return in_fileName;
    }

    /// <summary>
    /// キャッシュファイルのパスを取得。
    /// </summary>
    /// <param name="in_filePath">ディレクトリ</param>
    /// <param name="in_fileName">ファイル名</param>
    /// <param name="in_version">バージョンString</param>
    /// <returns>キャッシュファイルパス文字列</returns>
    public static string GetCacheFilePath(string in_filePath, string in_fileName, string in_version, bool in_isStreaming = false)
    {
        string cachePath;
        if (in_isStreaming)
        {
            cachePath = Application.streamingAssetsPath + "/" + in_filePath + in_fileName;
        }
        else
        {
            cachePath = Application.temporaryCachePath + "/" + in_filePath + GetCacheFileName(in_fileName, in_version);
        }
        return cachePath;
    }

    /// <summary>
    /// A missing file gives false. A file with no expected hash passes when it exists. Otherwise a
    /// stored hash that matches passes without any disk read. A missing or differing stored hash
    /// makes the file be read and hashed again, which also refreshes the stored value.
    /// </summary>
    public static bool CheckLocalMD5(string filePath)
    {
        if (!File.Exists(filePath))
        {
            return false;
        }


        string fileName = GetFileNameForMD5(filePath);
        string resourceMD5 = Cache.sys.GetSysResourceMD5(fileName);
        if (string.IsNullOrEmpty(resourceMD5))
        {
            Messages.DebugLogError("md5 don't setting ::" + File.Exists(filePath) + "::" + filePath);
            AppDebug.LogWarning("md5 don't setting " + fileName, "Develop");
            return File.Exists(filePath);
        }

        string localMD5 = null;
        if (md5LocalDic.ContainsKey(fileName))
        {
            localMD5 = md5LocalDic[fileName];

            if (localMD5.Equals(resourceMD5))
            {
                return true;
            }
        }

        localMD5 = GetLocalMD5(filePath);
        // An empty or unreadable file has no hash and fails the check.
        if (string.IsNullOrEmpty(localMD5))
        {
            return false;
        }
        return localMD5.Equals(resourceMD5);
    }



    /// <summary>
    /// Maps a GetFileNameForMD5 key to the MD5 last computed for it. It lives only in memory, so
    /// after a restart the first check of each file hashes it from disk.
    /// </summary>
    static private Dictionary<string, string> md5LocalDic = new Dictionary<string, string>();



    // ファイルのMD5を取得(filePath指定)
    static private string GetLocalMD5(string filePath)
    {
        if (!File.Exists(filePath))
        {
            return null;
        }

        byte[] bytes = null;
        try
        {
            bytes = File.ReadAllBytes(filePath);
        }
        catch
        {
            return null;
        }
        // Hashing through SetLocalMD5 also stores the result for later checks.
        return SetLocalMD5(filePath, bytes);
    }

    /// <summary>
    /// Adds or overwrites the entry for the file's key and returns the hash. Null or empty bytes
    /// return null and leave the dictionary unchanged.
    /// </summary>
    static private string SetLocalMD5(string filePath, byte[] bytes)
    {
        if (bytes == null)
        {
            return null;
        }
        if (bytes.Length == 0)
        {
            return null;
        }

        string fileName = GetFileNameForMD5(filePath);
        string hashCode = UtilSecurity.GetMD5Value(bytes);
        if (md5LocalDic.ContainsKey(fileName))
        {
            md5LocalDic[fileName] = hashCode;
        }
        else
        {
            md5LocalDic.Add(fileName, hashCode);
        }

        return hashCode;
    }

    public static void DeleateLocalMD5(string filename)
    {
        filename = GetFileNameForMD5(filename);
        if (md5LocalDic.ContainsKey(filename))
        {
            md5LocalDic.Remove(filename);
        }
    }

    /// <summary>
    /// Reduces any path to one key, e.g. temporaryCachePath + "/hash/abc.dat" becomes
    /// "hash/abc.dat" and then "abc.dat", the same key a relative save of "hash/abc.dat" produces.
    /// </summary>
    private static string GetFileNameForMD5(string filename)
    {
        if (filename.StartsWith(Application.streamingAssetsPath))
        {
            filename = filename.Replace(Application.streamingAssetsPath + "/", string.Empty);
        }
        if (filename.StartsWith(Application.temporaryCachePath))
        {
            filename = filename.Replace(Application.temporaryCachePath + "/", string.Empty);
        }
        if (filename.StartsWith("hash/"))
        {
            filename = filename.Replace("hash/", string.Empty);
        }
        return filename;
    }
}
