/*
 * Localised texts. Each sheet is a CSV text asset Resources/Languages/<sheet> read with
 * MatrixParserCSV: first row "key" then one column per language code (EN, ES, AR), then one row
 * per key. Sheets load on first use (a missing one is looked for again next time). Get returns
 * the current language's text, with "\n" written in a value turned into a line break, and "" for
 * a key or sheet it does not hold; Arabic text comes shaped for display (ArabicFixer). The
 * language chosen is kept in PlayerPrefs under its own key, so it is the language of the next
 * start (before any choice it is EN), and in the app's record of it: "lang" and "TextAlignment"
 * (right to left for Arabic), as AppPlayerPrefs keeps them.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public enum LanguageCode
{
	EN,
	ES,
	AR
}

public static class Language
{
	private const string PrefsKey = "languageCode";
	private const string folder = "Languages/";
	private const string languagesSheet = "General";

	private class Sheet
	{
		public List<string> languages = new List<string> ();
		public Dictionary<string, List<string>> texts = new Dictionary<string, List<string>> ();
	}

	private static Dictionary<string, Sheet> sheets = new Dictionary<string, Sheet> ();

	/// <summary>
	/// Text of key in the current language, "" when the sheet lacks the key or that language.
	/// </summary>
	public static string Get (string key, string sheetTitle)
	{
		if (key == null || sheetTitle == null) {
			return string.Empty;
		}
		Sheet sheet = getSheet (sheetTitle);
		List<string> row;
		if (!sheet.texts.TryGetValue (key.Trim (), out row)) {
			return string.Empty;
		}
		LanguageCode current = CurrentLanguage ();
		int column = sheet.languages.IndexOf (current.ToString ());
		if (column < 0 || column >= row.Count) {
			return string.Empty;
		}
		return current == LanguageCode.AR ? ArabicSupport.ArabicFixer.Fix (row [column]) : row [column];
	}

	/// <summary>
	/// Makes code the current language and keeps it for the next start. True when the sheets hold
	/// that language (also when it already was the current one), false otherwise.
	/// </summary>
	public static bool SwitchLanguage (LanguageCode code)
	{
		if (!getSheet (languagesSheet).languages.Contains (code.ToString ())) {
			return false;
		}
		PlayerPrefs.SetString (PrefsKey, code.ToString ());
		PlayerPrefs.SetString ("lang", code.ToString ());
		PlayerPrefs.SetInt ("TextAlignment", (int)(code == LanguageCode.AR ? TextAlignment.Right : TextAlignment.Left));
		PlayerPrefs.Save ();
		return true;
	}

	/// <summary>
	/// As SwitchLanguage(LanguageCode) for a two-letter code such as "ES" (any case); false for an unknown code.
	/// </summary>
	public static bool SwitchLanguage (string code)
	{
		LanguageCode parsed;
		if (!tryParse (code, out parsed)) {
			return false;
		}
		return SwitchLanguage (parsed);
	}

	public static LanguageCode CurrentLanguage ()
	{
		LanguageCode code;
		if (tryParse (PlayerPrefs.GetString (PrefsKey), out code)) {
			return code;
		}
		return LanguageCode.EN;
	}

	private static bool tryParse (string code, out LanguageCode parsed)
	{
		parsed = LanguageCode.EN;
		if (string.IsNullOrEmpty (code)) {
			return false;
		}
		string upper = code.Trim ().ToUpperInvariant ();
		if (upper.Length != 2 || !Enum.IsDefined (typeof(LanguageCode), upper)) {
			return false;
		}
		parsed = (LanguageCode)Enum.Parse (typeof(LanguageCode), upper);
		return true;
	}

	private static Sheet getSheet (string title)
	{
		Sheet sheet;
		if (sheets.TryGetValue (title, out sheet)) {
			return sheet;
		}
		sheet = new Sheet ();
		List<List<string>> rows = MatrixParserCSV.Load (folder + title);
		if (rows.Count > 0) {
			for (int i = 1; i < rows [0].Count; i++) {
				sheet.languages.Add (rows [0] [i].Trim ());
			}
			for (int r = 1; r < rows.Count; r++) {
				List<string> texts = new List<string> ();
				for (int i = 1; i < rows [r].Count; i++) {
					texts.Add (rows [r] [i].Replace ("\\n", "\n"));
				}
				sheet.texts [rows [r] [0].Trim ()] = texts;
			}
			sheets [title] = sheet;
		}
		return sheet;
	}
}
