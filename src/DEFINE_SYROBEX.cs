/*
 * Exposes Unity's per-app temporary cache directory as a static property.
 */
using UnityEngine;

public class DEFINE_SYROBEX
{
	public static string FILE_TEMP_PATH{ get{ return Application.temporaryCachePath; } }
}
