/*
 * Reads a CSV table from a text asset under Resources (file "Celest_data" is Resources/Celest_data.*).
 * The first row holds the column keys and the first column the row keys; the corner cell belongs
 * to neither list. getValuesFromColumn gives the cells of a column below the header row, so its
 * [0] is the first data row, not the column key. A quoted field may hold commas, line breaks and
 * "" for a quote. Keys are compared trimmed; values are returned as written.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public class MatrixParserCSV
{
	private static MatrixParserCSV instance;

	public static MatrixParserCSV Instance {
		get {
			if (instance == null) {
				instance = new MatrixParserCSV ();
			}
			return instance;
		}
	}

	private string _file = string.Empty;
	private List<List<string>> rows = new List<List<string>> ();

	/// <summary>
	/// Name of the text asset under Resources; setting it loads and parses the table.
	/// </summary>
	public string file {
		get { return _file; }
		set {
			_file = value;
			rows = Load (value);
		}
	}

	/// <summary>
	/// Keys of the first row without the corner cell.
	/// </summary>
	public List<string> getColumsKeys ()
	{
		List<string> keys = new List<string> ();
		if (rows.Count > 0) {
			for (int i = 1; i < rows [0].Count; i++) {
				keys.Add (rows [0] [i]);
			}
		}
		return keys;
	}

	/// <summary>
	/// Keys of the first column, in file order, without the header row.
	/// </summary>
	public List<string> getRowsKeys ()
	{
		List<string> keys = new List<string> ();
		for (int i = 1; i < rows.Count; i++) {
			keys.Add (rows [i] [0]);
		}
		return keys;
	}

	/// <summary>
	/// Cells of the column whose key is columnKey, from the first data row down; empty when absent.
	/// </summary>
	public List<string> getValuesFromColumn (string columnKey)
	{
		List<string> values = new List<string> ();
		if (rows.Count == 0) {
			return values;
		}
		int column = rows [0].FindIndex (k => k.Trim () == columnKey.Trim ());
		if (column < 1) {
			Debug.LogWarning ("MatrixParserCSV: no column " + columnKey + " in " + _file);
			return values;
		}
		for (int i = 1; i < rows.Count; i++) {
			values.Add (column < rows [i].Count ? rows [i] [column] : string.Empty);
		}
		return values;
	}

	/// <summary>
	/// Rows of the CSV text asset under Resources named resource; empty when there is none.
	/// </summary>
	public static List<List<string>> Load (string resource)
	{
		TextAsset asset = Resources.Load (resource) as TextAsset;
		if (asset == null) {
			Debug.LogWarning ("MatrixParserCSV: no text asset " + resource);
			return new List<List<string>> ();
		}
		return Parse (asset.text);
	}

	/// <summary>
	/// Splits CSV text into rows of fields; blank lines are skipped.
	/// </summary>
	public static List<List<string>> Parse (string text)
	{
		List<List<string>> result = new List<List<string>> ();
		List<string> row = new List<string> ();
		StringBuilder field = new StringBuilder ();
		bool quoted = false;
		bool rowHasData = false;
		int start = (text.Length > 0 && text [0] == '\uFEFF') ? 1 : 0;
		for (int i = start; i < text.Length; i++) {
			char c = text [i];
			if (quoted) {
				if (c == '"') {
					if (i + 1 < text.Length && text [i + 1] == '"') {
						field.Append ('"');
						i++;
					} else {
						quoted = false;
					}
				} else {
					field.Append (c);
				}
			} else if (c == '"') {
				quoted = true;
				rowHasData = true;
			} else if (c == ',') {
				row.Add (field.ToString ());
				field.Length = 0;
				rowHasData = true;
			} else if (c == '\n' || c == '\r') {
				if (c == '\r' && i + 1 < text.Length && text [i + 1] == '\n') {
					i++;
				}
				if (rowHasData || field.Length > 0) {
					row.Add (field.ToString ());
					result.Add (row);
				}
				row = new List<string> ();
				field.Length = 0;
				rowHasData = false;
			} else {
				field.Append (c);
			}
		}
		if (rowHasData || field.Length > 0) {
			row.Add (field.ToString ());
			result.Add (row);
		}
		return result;
	}
}
