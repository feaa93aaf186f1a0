/*
 * File helpers that decode image bytes into a texture, convert between text and UTF-8 bytes and
 * pass MD5 hashing to UtilSecurity. They also create the folder part of a '/'-separated path and
 * list files under a cache folder's subfolders while skipping "Snapshots". The last two delete a
 * folder tree, or delete top-level subfolders except a keep list.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 파일 관련 정보 유틸 
/// </summary>
public static class UtilFile 
{
	/// <summary>
	/// Texture : 01 변환 관련 내용 
	/// </summary>
	/// <returns>The texture.</returns>
	/// <param name="bytes">Bytes.</param>
	public static Texture2D ConversionTexture(byte[] bytes)
	{
		Texture2D userImage = new Texture2D (0, 0, TextureFormat.PVRTC_RGBA2 , false , false);
		// LoadImage sets the texture's size from the decoded image data, replacing the 0×0 size
		// given above.
		userImage.LoadImage(bytes);
		
		// An anisoLevel of 0 turns off anisotropic filtering for this texture.
		userImage.anisoLevel = 0;
		
		return userImage;
	}

	public static string GetMD5Value(byte[] bytes)
	{
		return UtilSecurity.GetMD5Value(bytes);
	}

	/// <summary>
	/// 해당 폴더 경로가 없을 경우 생성해 주는 함수 
	/// </summary>
	/// <returns><c>true</c>, if directory was made, <c>false</c> otherwise.</returns>
	/// <param name="filePath">File path.</param>
	public static bool MakeDirectory(string filePath)
	{
		bool result = true;

		// Joins every '/'-separated part except the last into the directory path. "a/b/c.txt"
		// gives "a/b/", and "a/b/" also gives "a/b/" because its last part is empty.
		string[] paths = filePath.Split('/');

		string fileDirName = string.Empty;

		for(int i = 0; i < paths.Length; i++)
		{
			// 파일명있는건 제외 
			if(i == paths.Length-1)
			{
				break;
			}

			fileDirName = fileDirName + paths[i] + "/";
		}

		// 파일 체크 
		if(!Directory.Exists(fileDirName))
		{
			// A path with no '/' leaves fileDirName empty. CreateDirectory then throws, and the
			// method returns false. An existing directory returns true.
			try
			{
				Directory.CreateDirectory(fileDirName);
			}
			catch
			{
				result = false;
			}
		}

		return result;
	}

	/// <summary>
	/// 문자 인코딩을 바이트로 변환 해 줍니다.
	/// </summary>
	/// <param name="text">Text.</param>
	public static byte[] GetByteFromText(string text)
	{
		return UTF8Encoding.UTF8.GetBytes(text);
	}

	/// <summary>
	/// 문자 인코딩을 바이트를 문자로 변환 해 줍니다.
	/// </summary>
	/// <param name="text">Text.</param>
	public static string GetTextFromByte(byte[] bytes)
	{
		return UTF8Encoding.UTF8.GetString(bytes);
	}

	/// <summary>
	/// 특정 디렉토리만 Ignore하지 단 한번만 상위 디렉토리를 기준으로 한 번 체크 
	/// </summary>
	/// <returns>The recursive get cache directroy.</returns>
	/// <param name="tempDir">Temp dir.</param>
	public static List<string> RecursiveGetCacheDirectroy(string tempDir)
	{
		List<string> paths = new List<string>();

		string[] strCachePath = Directory.GetDirectories(tempDir , "*" , SearchOption.TopDirectoryOnly);

		foreach(string dir in strCachePath)
		{
			// The skip works only if tempDir ends with the same separator that GetDirectories puts
			// before "Snapshots".
			if( dir == tempDir + "Snapshots" )
			{
				continue;
			}

			// 모든 파일을 대입 한다 (Directory 폴더는 출력 되지 
			string[] nextDir = Directory.GetFiles(dir , "*" , SearchOption.AllDirectories);

			// Only files are gathered, at any depth under each subfolder. Files sitting directly
			// in tempDir are not included.
			foreach( string path in nextDir)
			{
				paths.Add(path);
			}
		}

		return paths;
	}

	/// <summary>
	/// 디렉토리를 삭제합니다.
	/// </summary>
	/// <param name="targetPath">Target path.</param>
	public static bool DirDelete(string targetPath)
	{
		try
		{
			// A path that does not exist counts as success. Failures are logged and reported as
			// false instead of thrown.
			if(Directory.Exists(targetPath))
			{
				Directory.Delete(targetPath ,true);
			}
		}
		catch(Exception e)
		{
			Debug.LogError(e.Message);
			return false;
		}

		return true;
	}

	/// <summary>
	/// 특정 디렉토리외의 파일 및 폴더를 모두 삭제 합니다.
	/// </summary>
	/// <param name="targetPath">Target path.</param>
	public static void DirDelete(string targetPath, string[] notDeletePaths)
	{
		// 불필요한 파일 제거 
		string[] dirs = Directory.GetDirectories(targetPath , "*" , SearchOption.TopDirectoryOnly);

		foreach(string dir in dirs)
		{
			bool isKeep = false;

			foreach(string notDeleteData in notDeletePaths)
			{
				// Keep entries must equal the full path string that GetDirectories returns. Only
				// top-level folders are checked, files directly in targetPath are left alone, and
				// errors from here on are not caught.
				if(notDeleteData.Equals(dir))
				{
					isKeep = true;
					break;
				}
			}

			if(isKeep)
			{
				continue;
			}
			
			Directory.Delete(dir, true);
		}
	}
}
