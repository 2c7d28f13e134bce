// Stand-in for the NGUI UI library: NGUITools (activation, hierarchy and collider helpers) and Localization
// (the languages of a "Localization" CSV under Resources, the chosen one kept in PlayerPrefs).
using System.Collections.Generic;
using UnityEngine;

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state) { if (go != null) go.SetActive(state); }

	public static void SetActiveChildren(GameObject go, bool state)
	{
		if (go == null) return;
		Transform t = go.transform;
		for (int i = 0; i < t.childCount; i++) t.GetChild(i).gameObject.SetActive(state);
	}

	// The top object of go's hierarchy.
	public static GameObject GetRoot(GameObject go)
	{
		Transform t = go.transform;
		while (t.parent != null) t = t.parent;
		return t.gameObject;
	}

	// A copy of prefab under parent, at its origin, unrotated, unscaled, on the parent's layer.
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)Object.Instantiate(prefab);
		if (go != null) go.name = prefab.name;
		Attach(parent, go);
		return go;
	}

	static void Attach(GameObject parent, GameObject go)
	{
		if (go == null || parent == null) return;
		Transform t = go.transform;
		t.parent = parent.transform;
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;
		go.layer = parent.layer;
	}

	// A BoxCollider (added when missing) covering go's widget.
	public static BoxCollider AddWidgetCollider(GameObject go)
	{
		if (go == null) return null;
		BoxCollider box = go.GetComponent<BoxCollider>();
		if (box == null) box = go.AddComponent<BoxCollider>();
		UIWidget w = go.GetComponent<UIWidget>();
		if (w != null)
		{
			Vector2 p = w.pivotOffset;
			box.center = new Vector3((0.5f - p.x) * w.width, (0.5f - p.y) * w.height, 0f);
			box.size = new Vector3(w.width, w.height, 0f);
		}
		return box;
	}

	public static T FindInParents<T>(GameObject go) where T : Component
	{
		for (Transform t = go != null ? go.transform : null; t != null; t = t.parent)
		{
			T c = t.GetComponent<T>();
			if (c != null) return c;
		}
		return null;
	}
}

public static class Localization
{
	const string PrefKey = "Language";
	static string[] mLanguages;
	static bool mLoaded;

	// The languages of the loaded CSV (its first row after the key column); null when none was loaded.
	public static string[] knownLanguages { get { Load(); return mLanguages; } }

	// The chosen language: the one kept in PlayerPrefs, else the first known one. Setting it keeps it and tells
	// the UI (OnLocalize to every UIRoot).
	public static string language
	{
		get
		{
			Load();
			string d = mLanguages != null && mLanguages.Length > 0 ? mLanguages[0] : "English";
			return PlayerPrefs.GetString(PrefKey, d);
		}
		set
		{
			if (language == value) return;
			PlayerPrefs.SetString(PrefKey, value);
			UIRoot.Broadcast("OnLocalize");
		}
	}

	public static bool LoadCSV(TextAsset asset)
	{
		if (asset == null || string.IsNullOrEmpty(asset.text)) return false;
		string first = asset.text.Split('\n')[0].TrimEnd('\r');
		string[] cells = first.Split(',');
		if (cells.Length < 2) return false;
		var langs = new List<string>();
		for (int i = 1; i < cells.Length; i++) { string c = cells[i].Trim().Trim('"'); if (c.Length > 0) langs.Add(c); }
		mLanguages = langs.ToArray();
		mLoaded = true;
		return true;
	}

	static void Load()
	{
		if (mLoaded) return;
		mLoaded = true;
		LoadCSV(Resources.Load("Localization") as TextAsset);
	}

	internal static void Reset() { mLanguages = null; mLoaded = false; }
}
