// Replacement for the phone-gallery plug-in (ScreenshotManager): a device stand-in that copies an existing
// image file into a "Gallery" folder under Application.persistentDataPath.
using System.Collections;
using System.IO;
using UnityEngine;

public static class ScreenshotManager
{
	/// <summary>Copies the file into the gallery folder; a missing file is logged and nothing is copied.</summary>
	public static IEnumerator SaveExisting(string filePath, bool callback = false)
	{
		if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath)) {
			Debug.LogError("ScreenshotManager: no file to save at '" + filePath + "'");
			yield break;
		}
		string gallery = Path.Combine(Application.persistentDataPath, "Gallery");
		Directory.CreateDirectory(gallery);
		File.Copy(filePath, Path.Combine(gallery, Path.GetFileName(filePath)), true);
		Debug.Log("ScreenshotManager: saved " + Path.GetFileName(filePath) + " to the gallery");
		yield return null;
	}
}
