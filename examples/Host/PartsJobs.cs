/*
 * Host commands of the parts catalogue and its cables: parts, cable-preview, psu-cables and plug.
 * The plug prefabs, the PowerConnector prefab and the cable visuals are engine assets: they are
 * built here and registered with Resources.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static partial class Program
{
	// parts TABLE.html [SEARCH]
	static void Parts(string[] args)
	{
		// The table's text is loaded together with its file name.
		PartsDatabase.Load(File.ReadAllText(args[0]), Path.GetFileName(args[0]));
		string search = args.Length > 1 ? args[1] : string.Empty;
		List<PartDesc> parts = PartsDatabase.GetParts();
		// Every part is checked against a save holding only the catalogue's first case, or no case
		// when the catalogue has none.
		PartDesc firstCase = parts.Find(p => p.m_type == PartDesc.Type.CASE);
		ComputerSave save = new ComputerSave { caseID = firstCase != null ? new PartInstance(firstCase.m_id) : null };
		Say("computer save: case " + (firstCase != null ? firstCase.m_id : "none"));
		foreach (PartDesc desc in parts)
		{
			PrintPart(desc, save, search);
			if (desc.m_type == PartDesc.Type.CASE)
			{
				// A case's side panel: its name comes from the sub-part prefab's ComponentPC.
				GameObject panel = Inactive("SidePanel");
				// The panel prefab is registered before CreateSubPartDesc is called, so it is
				// already there when the sub-part is made.
				Add<ComponentPC>(panel, c => c.m_uiName = "SidePanel");
				Resources.Register(desc.m_assetPath + "/SIDE_PANEL", panel);
				PrintPart(desc.CreateSubPartDesc("SIDE_PANEL"), save, search);
			}
		}
	}

	static void PrintPart(PartDesc desc, ComputerSave save, string search)
	{
		// GetCompatiblity fills the reason through ref; it is printed only if it is no longer
		// empty.
		string reason = string.Empty;
		Compatibility fit = desc.GetCompatiblity(save, ref reason);
		Say(string.Format("{0}: {1} {2} ({3}) \"{4}\"", desc.m_id, desc.m_type, desc.m_class, desc.GetType().Name, desc.m_uiName));
		Say("  shop " + desc.m_shopCategory + ", icon " + desc.GenerateIconPath() + ", raw " + desc.GenerateIconRawPath() + ", icon column \"" + desc.m_iconPath + "\"");
		Say("  filters: " + string.Join(" | ", desc.GetFilterProps()));
		Say("  spec: " + desc.m_uiLongSpec.Replace("\n", " "));
		Say(string.Format("  can sell {0}, kudos {1}, excluded from random jobs {2}, DLC {3} installed {4}", desc.m_canSell, desc.m_kudosUnlock, desc.m_excludeFromRandomJobs, desc.m_isDLC, desc.m_isDLCInstalled));
		Say("  " + fit + (reason != string.Empty ? " (" + reason + ")" : string.Empty) + ", matches \"" + search + "\": " + desc.MatchSearch(search));
	}

	// cable-preview X Y Z YAW
	static void CablePreview(string[] args)
	{
		// Each argument is parsed with the invariant culture; fewer than four values throws at the
		// index.
		float[] v = args.Select(a => float.Parse(a, CultureInfo.InvariantCulture)).ToArray();
		RegisterCableAssets();
		GameObject parent = new GameObject("PreviewParent");
		parent.transform.position = new Vector3(v[0], v[1], v[2]);
		parent.transform.eulerAngles = new Vector3(0, v[3], 0);
		GameObject root = PartsDatabase.GetCableVisuals(PartsDatabase.GetDefaultCables()).BuildPreview(parent.transform);
		// The first child holds twelve waypoints per cable: cable s uses children s*12 to s*12+11,
		// so cable 2 uses 24 to 35, and its plugs are found under the first and last of these.
		Transform points = root.transform.GetChild(0);
		CableMesh[] cables = root.GetComponentsInChildren<CableMesh>();
		for (int s = 0; s < cables.Length; s++)
		{
			Transform first = points.GetChild(s * 12), last = points.GetChild(s * 12 + 11);
			global::Plug start = first.GetComponentInChildren<global::Plug>(), end = last.GetComponentInChildren<global::Plug>();
			Mesh mesh = cables[s].GetComponent<MeshFilter>().sharedMesh;
			Say(string.Format("cable {0}: plugs {1} -> {2}, scale {3:F2}", s, start.name, end.name, start.transform.localScale.x));
			Say("  waypoints " + string.Join(" ", Enumerable.Range(s * 12, 12).Select(i => points.GetChild(i).position.ToString())));
			// The triangle count is the index count divided by three.
			Say(string.Format("  mesh {0} vertices, {1} triangles, size {2}, {3} materials", mesh.vertexCount, mesh.triangles.Length / 3, mesh.bounds.size, cables[s].GetComponent<MeshRenderer>().materials.Length));
		}
		// Unity's Destroy takes effect at the end of the frame, so one Step runs before checking
		// what is left.
		UnityEngine.Object.Destroy(root);
		Step();
		Say("root destroyed: cable meshes left " + (UnityEngine.Object.FindObjectOfType<CableMesh>() != null) + ", plugs left " + (UnityEngine.Object.FindObjectOfType<global::Plug>() != null));
	}

	// Plug prefabs for every plug path of the cable descriptions, and the default cables' visuals,
	// each built inactive as a prefab is saved, so no life cycle runs on the asset.
	public static void RegisterCableAssets()
	{
		// Each distinct plug path from either end of any cable gets one prefab, named after its
		// last segment: "a/b/c" gives "c".
		foreach (string path in PartsDatabase.GetCableDescs().SelectMany(d => new[] { d.m_startPlug, d.m_endPlug }).Distinct())
		{
			GameObject plug = Inactive(path.Substring(path.LastIndexOf('/') + 1));
			Add<global::Plug>(plug);
			Add<BoxCollider>(plug, c => c.size = new Vector3(0.02f, 0.01f, 0.02f));
			Add<MeshRenderer>(Child("Mesh", plug.transform));
			Resources.Register(path, plug);
		}
		// The materials carry only a name.
		Func<string, Material> material = n => new Material { name = n };
		Resources.Register(PartsDatabase.GetDefaultCables().m_assetPath, Add<CableVisuals>(Inactive("CableVisuals"), c =>
		{
			c.m_bundle = CableVisuals.Bundle.Sleeved;
			c.m_materials = new[] { material("Black") };
			c.m_positionalMaterialsTopRow = new[] { material("Yellow"), material("Red") };
			c.m_positionalMaterialsBottomRow = new[] { material("Black") };
		}).gameObject);
	}

	// psu-cables [installing]
	static void PsuCables(string[] args)
	{
		RegisterCableAssets();
		// The PowerConnector prefab is registered under CodeReferenced/PowerConnector.
		Resources.Register("CodeReferenced/PowerConnector", Add<PowerConnector>(Inactive("PowerConnector")).gameObject);

		GameObject slot = Inactive("PsuSlot");
		Slot slotC = Add<Slot>(slot);
		// Two cable waypoints are placed at heights 0.1 and 0.2, each 0.1 forward.
		for (int i = 0; i < 2; i++)
		{
			slotC.psuCableWaypoints.Add(Child("Waypoint" + i, slot.transform, position: new Vector3(0, 0.1f + 0.1f * i, 0.1f)).transform);
		}
		GameObject psu = Child("PSU", slot.transform);
		Add<ComponentPC>(psu);
		// Connector 115 on the PSU is created directly under it.
		Add<PowerConnector>(Child("115", psu.transform), c => c.id = "115");
		NonModularConnector fixedCables = Add<NonModularConnector>(Child("FixedCables", psu.transform));
		Activate(slot);

		bool installing = args.Contains("installing");
		// Every IInstallingState under the PSU gets both calls, the second with the requested
		// flag.
		foreach (IInstallingState state in psu.GetComponentsInChildren<IInstallingState>())
		{
			// Installing starts by laying them for turning; each later call clears and lays them again.
			state.SetInstalling(true);
			state.SetInstalling(installing);
		}
		Say("installing " + installing + ", default cables " + PartsDatabase.GetDefaultCables().m_id);
		PowerConnector[] connectors = psu.GetComponentsInChildren<PowerConnector>();
		// Connectors without a remote connector are listed: those directly under FixedCables with
		// their type and visuals override, any other one as "own".
		Say("connectors: " + string.Join(" ", connectors.Where(c => c.remoteConnector == null).Select(c => c.id + (c.transform.parent == fixedCables.transform ? "(" + c.m_type + ", visuals " + c.m_overrideCableVisuals + ")" : "(own)"))));
		List<Bounds> placed = new List<Bounds>();
		// Connectors with a remote connector are printed in turn, each plug's bounds counted
		// against the plugs before it to show overlaps.
		foreach (PowerConnector fake in connectors.Where(c => c.remoteConnector != null))
		{
			Bounds plug = fake.GetComponentInChildren<BoxCollider>().bounds;
			Mesh mesh = fake.toHide[0].GetComponent<MeshFilter>().sharedMesh;
			Say(string.Format("{0} -> {1}: plug {2} at {3}, overlaps {4}, cable {5} vertices", fake.id, fake.remoteConnector.id, fake.GetComponentInChildren<global::Plug>().name, fake.transform.position, placed.Count(b => b.Intersects(plug)), mesh.vertexCount));
			placed.Add(plug);
		}
	}

	// plug
	static void Plug(string[] args)
	{
		GameObject plug = Inactive("Plug");
		global::Plug plugC = Add<global::Plug>(plug);
		foreach (string part in new[] { "Housing", "Pins" })
		{
			// Housing and Pins are children 0 and 1 in this order, which the activation loop below
			// relies on.
			Add<MeshRenderer>(Inactive(part, plug.transform));
		}
		GameObject cable = Inactive("Cable");
		Add<CableInstance>(cable);
		plugC.m_cable = cable;
		// Activated in order: the plug, its two parts, then the cable.
		foreach (Transform t in new[] { plug.transform, plug.transform.GetChild(0), plug.transform.GetChild(1), cable.transform })
		{
			Activate(t.gameObject);
		}
		Step();
		PrintOutlines("start", plug, cable);
		plugC.SetHighlighted(true);
		PrintOutlines("highlighted", plug, cable);
		plugC.SetSelected(true, true);
		PrintOutlines("selected", plug, cable);
		plugC.SetHighlighted(false);
		PrintOutlines("highlight off", plug, cable);
		// A frame runs after Unplug before the last print.
		plugC.Unplug();
		Step();
		PrintOutlines("unplugged", plug, cable);
	}

	static void PrintOutlines(string when, GameObject plug, GameObject cable)
	{
		// Shows "none" when there is no outline, "off" when it is disabled, the name of a known
		// colour constant, or else the raw colour.
		Func<cakeslice.CustomOutline, string> show = o => o == null ? "none" : !o.enabled ? "off" : o.color == cakeslice.CustomOutline.REMOVABLE ? "REMOVABLE" : o.color == cakeslice.CustomOutline.NOT_REMOVABLE ? "NOT_REMOVABLE" : o.color.ToString();
		// A destroyed cable compares false in Unity's bool check, so it prints "uninstalled".
		Say(when + ": " + string.Join(", ", plug.GetComponentsInChildren<cakeslice.CustomOutline>().Select(o => o.name + " " + show(o)))
			+ "; cable " + (cable ? show(cable.GetComponent<cakeslice.CustomOutline>()) : "uninstalled"));
	}
}
