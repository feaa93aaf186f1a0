/*
 * Defines a two-value enum where File is 0 and Directory is 1.
 */
using UnityEngine;
using System.IO;

public enum FileBrowserType
{
	File,
	Directory
}
