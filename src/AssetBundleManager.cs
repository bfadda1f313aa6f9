/*
 * Knows which DLC content is present: a DLC's parts come in an asset bundle folder under
 * AssetBundles/ beside the program, named by the part's DLC path.
 */
using System;
using System.IO;
using UnityEngine;

public class AssetBundleManager : MonoBehaviour
{
	public bool IsDLCInstalled(string dlcPath)
	{
		return !string.IsNullOrEmpty(dlcPath) && Directory.Exists(Path.Combine(AppContext.BaseDirectory, "AssetBundles", dlcPath));
	}
}
