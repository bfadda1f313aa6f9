/*
 * The parts catalogue. At first use it reads the table Resources/Parts.html (a host may Load
 * another): in each table the header row names the columns. A table whose first column is
 * "Start ID" holds cable descriptions (connector ids at either end, plug prefabs, rigidities);
 * any other table holds parts, one a row, each made by PartDesc.Create from its Part Type and fed
 * every cell through ImportProp in column order, a cell missing at a row's end as an empty one. Bad
 * cells are reported as "<source> row R, column C" (the header is row 1) and reading goes on.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class PartsDatabase
{
	private static List<PartDesc> s_parts;
	private static Dictionary<string, PartDesc> s_partsById;
	private static List<CableDesc> s_cableDescs;

	/// <summary>
	/// Set by a career that unlocks parts the DLC2 way: shop parts then need no kudos.
	/// </summary>
	public static bool s_useDLC2PartKudos;

	public static List<PartDesc> GetParts()
	{
		EnsureLoaded();
		return s_parts;
	}

	public static List<CableDesc> GetCableDescs()
	{
		EnsureLoaded();
		return s_cableDescs;
	}

	private static void EnsureLoaded()
	{
		if (s_parts == null)
		{
			Load(Resources.Load<TextAsset>("Parts").text, "Parts.html");
		}
	}

	public static void Load(string html, string source)
	{
		s_parts = new List<PartDesc>();
		s_partsById = new Dictionary<string, PartDesc>();
		s_cableDescs = new List<CableDesc>();
		foreach (List<string[]> rows in HTMLTableReader.ReadTables(html))
		{
			if (rows.Count == 0)
			{
				continue;
			}
			string[] header = rows[0];
			int row = 0;
			int column = 0;
			GetString errorStack = () => string.Format("{0} row {1}, column {2}", source, row + 1, header[column]);
			for (row = 1; row < rows.Count; row++)
			{
				string[] cells = rows[row];
				if (header[0] == "Start ID")
				{
					s_cableDescs.Add(new CableDesc
					{
						m_startId = cells[0],
						m_endId = cells[1],
						m_startPlug = cells[2],
						m_endPlug = cells[3],
						m_startRigidity = HTMLTableReader.GetFloatFromString(errorStack, cells[column = 4]),
						m_endRigidity = HTMLTableReader.GetFloatFromString(errorStack, cells[column = 5])
					});
					continue;
				}
				column = Array.IndexOf(header, "Part Type");
				PartDesc desc = PartDesc.Create(cells[column], errorStack);
				for (column = 0; column < header.Length; column++)
				{
					desc.ImportProp(header[column], column < cells.Length ? cells[column] : string.Empty, errorStack);
				}
				s_parts.Add(desc);
				s_partsById[desc.m_id] = desc;
			}
		}
	}

	/// <summary>
	/// A missing id gives null, reported through errorStack when one is given.
	/// </summary>
	public static PartDesc GetDesc(string id, GetString errorStack)
	{
		EnsureLoaded();
		PartDesc desc;
		if (!s_partsById.TryGetValue(id, out desc) && errorStack != null)
		{
			HTMLTableReader.Report(errorStack, "no part " + id);
		}
		return desc;
	}

	public static string GetGenericPrefab(PartDesc.Type type)
	{
		return "Prefabs/Generic/" + PartDesc.s_typeNames[(int)type];
	}

	public static bool UseDLC2PartKudos()
	{
		return s_useDLC2PartKudos;
	}

	/// <summary>
	/// A case's sub-part prefab sits in a folder named after the case's own prefab.
	/// </summary>
	public static GameObject GetPrefab(PartDesc desc)
	{
		return Resources.Load<GameObject>(desc.m_subPart != null ? desc.m_assetPath + "/" + desc.m_subPart : desc.m_assetPath);
	}

	/// <summary>
	/// The cables every PC starts with: the first Cable part of the catalogue.
	/// </summary>
	public static PartDescCable GetDefaultCables()
	{
		return (PartDescCable)GetParts().Find(p => p.m_type == PartDesc.Type.CABLE);
	}

	public static CableVisuals GetCableVisuals(PartDescCable cables)
	{
		GameObject prefab = GetPrefab(cables);
		return prefab ? prefab.GetComponent<CableVisuals>() : null;
	}

	/// <summary>
	/// The first description from startId to endId; an empty endId takes the first from startId.
	/// Its plug prefabs are loaded on the way out if not loaded yet.
	/// </summary>
	public static CableDesc ChooseCableDesc(string startId, string endId)
	{
		CableDesc desc = GetCableDescs().Find(d => d.m_startId == startId && (endId == string.Empty || d.m_endId == endId));
		if (desc == null)
		{
			Debug.LogError("No cable from " + startId + " to " + endId);
			return null;
		}
		if (!desc.m_start)
		{
			desc.m_start = Resources.Load<GameObject>(desc.m_startPlug).GetComponent<Plug>();
		}
		if (!desc.m_end)
		{
			desc.m_end = Resources.Load<GameObject>(desc.m_endPlug).GetComponent<Plug>();
		}
		return desc;
	}
}
