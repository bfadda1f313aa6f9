/*
 * Reads the HTML tables the catalogue is kept in (rows of <th>/<td> cells, tags stripped and
 * entities decoded) and turns cells into values. A cell that can't be read is reported through
 * the caller's error context, which names its row and column, and reading goes on with 0/false.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Text.RegularExpressions;
using UnityEngine;

public static class HTMLTableReader
{
	private const RegexOptions Options = RegexOptions.Singleline | RegexOptions.IgnoreCase;
	private static Regex s_table = new Regex("<table[^>]*>(.*?)</table>", Options);
	private static Regex s_row = new Regex("<tr[^>]*>(.*?)</tr>", Options);
	private static Regex s_cell = new Regex("<t[dh][^>]*>(.*?)</t[dh]>", Options);
	private static Regex s_tag = new Regex("<[^>]*>", Options);

	/// <summary>
	/// Every table of the page, each a list of rows of cell texts.
	/// </summary>
	public static List<List<string[]>> ReadTables(string html)
	{
		List<List<string[]>> tables = new List<List<string[]>>();
		foreach (Match table in s_table.Matches(html))
		{
			List<string[]> rows = new List<string[]>();
			foreach (Match row in s_row.Matches(table.Groups[1].Value))
			{
				List<string> cells = new List<string>();
				foreach (Match cell in s_cell.Matches(row.Groups[1].Value))
				{
					cells.Add(WebUtility.HtmlDecode(s_tag.Replace(cell.Groups[1].Value, string.Empty)).Trim());
				}
				rows.Add(cells.ToArray());
			}
			tables.Add(rows);
		}
		return tables;
	}

	public static int GetEnumFromString(GetString errorStack, string[] names, string value)
	{
		int index = Array.IndexOf(names, value);
		if (index < 0)
		{
			Report(errorStack, "\"" + value + "\" is none of " + string.Join(", ", names));
			index = 0;
		}
		return index;
	}

	/// <summary>
	/// An empty cell reads as 0 without complaint.
	/// </summary>
	public static int GetIntFromString(GetString errorStack, string value)
	{
		int result = 0;
		if (!string.IsNullOrEmpty(value) && !int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result))
		{
			Report(errorStack, "\"" + value + "\" is not a whole number");
		}
		return result;
	}

	/// <summary>
	/// An empty cell reads as 0 without complaint.
	/// </summary>
	public static float GetFloatFromString(GetString errorStack, string value)
	{
		float result = 0f;
		if (!string.IsNullOrEmpty(value) && !float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out result))
		{
			Report(errorStack, "\"" + value + "\" is not a number");
		}
		return result;
	}

	/// <summary>
	/// TRUE/YES/1 and FALSE/NO/0 in any case; an empty cell reads as false.
	/// </summary>
	public static bool GetBoolFromString(GetString errorStack, string value)
	{
		switch ((value ?? string.Empty).ToUpperInvariant())
		{
		case "TRUE":
		case "YES":
		case "1":
			return true;
		case "FALSE":
		case "NO":
		case "0":
		case "":
			return false;
		}
		Report(errorStack, "\"" + value + "\" is not true or false");
		return false;
	}

	public static void Report(GetString errorStack, string problem)
	{
		Debug.LogError(errorStack() + ": " + problem);
	}
}
