/*
 * Tests of the parts catalogue and its cables: one per job through the host's command, then the
 * rules those jobs rest on. Any table loaded here is swapped back for Resources/Parts.html after.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test goes through Run, so the engine loop is reset before the body and the catalogue is
/// reloaded from the Parts resource afterwards, even when an assertion inside the body throws. A
/// test that loads its own table through PartsDatabase.Load therefore sees nothing left by an
/// earlier test.
/// </summary>
public class PartsTests
{
    // Runs the body on a fresh scene and returns what it printed.
    static string Run(Action body)
    {
        // Resetting first means the body starts from an empty scene rather than the one a previous
        // test left behind.
        EngineLoop.Reset();
        try
        {
            // The captured text is returned only if the body finishes. An exception propagates
            // after the finally block has run.
            return HostOutput.Capture(body);
        }
        finally
        {
            // This runs on success and failure alike, replacing whatever table the body loaded
            // with the shipped one. Later tests, and any lookups made after Run returns (such as
            // DECO_GPU_BRACKET below), read the default catalogue.
            PartsDatabase.Load(Resources.Load<TextAsset>("Parts").text, "Parts.html");
        }
    }

    static string Host(params string[] args)
    {
        // Runs the host's command line as a player would, with the job name first and its
        // arguments after, e.g. Host("cable-preview", "0", "1", "0", "90").
        return Run(() => Program.Main(args));
    }

    /// <summary>
    /// Each line is split on '|' into cells of the given tag. So Table("A|B", "1|2") gives
    /// &lt;table&gt;&lt;tr&gt;&lt;th&gt;A&lt;/th&gt;&lt;th&gt;B&lt;/th&gt;&lt;/tr&gt;&lt;tr&gt;&lt;td&gt;1&lt;/td&gt;&lt;td&gt;2&lt;/td&gt;&lt;/tr&gt;&lt;/table&gt;.
    /// A row with fewer cells than the header, like "Cable|C1", simply leaves the later columns
    /// out.
    /// </summary>
    static string Table(string header, params string[] rows)
    {
        Func<string, string, string> row = (cell, line) => "<tr><" + cell + ">" + string.Join("</" + cell + "><" + cell + ">", line.Split('|')) + "</" + cell + "></tr>";
        return "<table>" + row("th", header) + string.Concat(rows.Select(r => row("td", r))) + "</table>";
    }

    [Fact]
    public void PartsJobPrintsEachPartOfTheTable()
    {
        // Climbs from the test binaries' folder to the first ancestor that holds the example
        // table, so the test finds it wherever the build output lands.
        string dir = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(dir, "examples/Host/parts-example.html")))
        {
            // The trailing '/' is trimmed first because GetDirectoryName of a path ending in a
            // separator returns that same directory rather than its parent.
            dir = Path.GetDirectoryName(dir.TrimEnd('/'));
        }
        // The third argument is the search text. Each part's line then reports whether it matches
        // "blaze".
        string output = Host("parts", Path.Combine(dir, "examples/Host/parts-example.html"), "blaze");

        // A bad cell in row 4 is reported with file name, row and column, and the remaining rows
        // still print.
        Assert.Contains("Error: parts-example.html row 4, column Speed MHz", output);
        Assert.Contains("EX_RAM: RAM ULTRA (PartDescRAM) \"Memrix Blaze", output);
        Assert.Contains("matches \"blaze\": True", output);
        // Exactly one line may match, so the search must not hit any other part in the table.
        Assert.Single(output.Split('\n'), l => l.Contains("\"blaze\": True"));
        // 2147483647 is int.MaxValue, the same unlock value the import test expects for a part
        // that is not in the shop.
        Assert.Contains("can sell False, kudos 2147483647, excluded from random jobs True", output);
        Assert.Contains("DLC True installed False", output);
        Assert.Contains("filters: Manufacturer | Frostline", output);
        Assert.Contains("Colour | Red | Colour | Black | Type | Sleeved cables", output);
        Assert.Contains("EX_CABLES: CABLE NORMAL (PartDescCable) \"Sleeved cables (Red/Black)\"", output);
        Assert.Contains("can sell True, kudos 0", output);
        Assert.Contains("EX_CASE_B: CASE_PART GOOD (PartDescCase) \"Side panel\"", output);
        Assert.Contains("WONT_FIT (Side panel only fits the Corvan Tower B)", output);
    }

    [Fact]
    public void CablePreviewJobMeshesThreeCablesAlongSpirals()
    {
        string output = Host("cable-preview", "0", "1", "0", "90");

        // Plug names carry Unity's "(Clone)" suffix because the plugs are instantiated from
        // prefabs.
        Assert.Contains("cable 0: plugs ATX24(Clone) -> ATX24(Clone), scale 0.20", output);
        Assert.Contains("cable 1: plugs EPS8(Clone) -> EPS8(Clone)", output);
        // With 53 rings of 6 vertices (318), each of the 52 gaps between neighbouring rings is
        // closed by 6 quads of 2 triangles. That gives 624 triangles per cable.
        Assert.Contains("cable 2: plugs PCIe8(Clone) -> PCIe8(Clone)", output);
        // 12 waypoints and the two rigid leads make 13 spans of 4 steps: 53 rings of 6.
        Assert.Equal(3, output.Split('\n').Count(l => l.Contains("mesh 318 vertices, 624 triangles") && l.Contains("3 materials")));
        // Destroying the cable root must take the generated meshes and the plug instances with it.
        Assert.Contains("root destroyed: cable meshes left False, plugs left False", output);
    }

    [Fact]
    public void PsuCablesJobLaysOnePlugPerMissingConnector()
    {
        // The same checks run with and without the installing argument. The empty string passes no
        // mode.
        foreach (string mode in new[] { "", "installing" })
        {
            string output = Host("psu-cables", mode);

            Assert.Contains("installing " + (mode != "") + ", default cables CABLES_BLACK", output);
            // Connector 115 is marked as the PSU's own, and 116 is the start connector, drawn with
            // the default CABLES_BLACK visuals.
            Assert.Contains("connectors: 115(own) 116(START, visuals CABLES_BLACK)", output);
            string[] fakes = output.Split('\n').Where(l => l.Contains("_FAKE ->")).ToArray();
            // Ten lines carry "_FAKE ->", one per laid plug, and none of those plugs may overlap
            // another.
            Assert.Equal(10, fakes.Length);
            Assert.All(fakes, l => Assert.Contains("overlaps 0", l));
            // Relaid by mode: at the last slot waypoint (z 0.1) unless installing.
            Assert.All(fakes, l => Assert.Equal(mode == "", l.Contains(", 0.10), overlaps")));
            // The fake connector for 116 points back to 116 and uses the EPS8 plug prefab.
            Assert.Contains("116_FAKE -> 116: plug EPS8(Clone)", output);
        }
    }

    [Fact]
    public void PlugJobOutlinesPlugAndCableBySelection()
    {
        string output = Host("plug");

        // The job walks one plug through start, highlight, select, highlight off and unplug. After
        // each step it prints the outline mode of each renderer and of the cable.
        Assert.Contains("start: Housing off, Pins off; cable none", output);
        Assert.Contains("highlighted: Housing NOT_REMOVABLE, Pins NOT_REMOVABLE; cable NOT_REMOVABLE", output);
        Assert.Contains("selected: Housing REMOVABLE, Pins REMOVABLE; cable REMOVABLE", output);
        Assert.Contains("highlight off: Housing off, Pins off; cable off", output);
        // Once unplugged, the cable reads uninstalled rather than off.
        Assert.Contains("unplugged: Housing off, Pins off; cable uninstalled", output);
    }

    [Fact]
    public void TableReaderReportsBadCellsByRowAndColumnAndGoesOn()
    {
        // These are captured by the body so the assertions after Run can still inspect the parsed
        // objects, even though Run reloads the default table.
        PartDesc part = null;
        PartDescCable cables = null;
        CableDesc cable = null;
        string output = Run(() =>
        {
            // Row 1 is the header, so the first data row is row 2 in the errors. The second table,
            // with its Start ID and End ID columns, supplies the cable descriptions.
            PartsDatabase.Load(Table("Part Type|ID|Class|Price|In Shop|Is Scale V2|Colour|Style", "Widget|X1|Mega|12a|maybe|yes", "Cable|C1")
                + Table("Start ID|End ID|Start Plug|End Plug|Start Rigidity|End Rigidity", "217|218|Plugs/ATX24|Plugs/ATX24|stiff|0.03"), "t.html");
            part = PartsDatabase.GetDesc("X1", null);
            cables = (PartDescCable)PartsDatabase.GetDesc("C1", null);
            cable = PartsDatabase.GetCableDescs().Single();
            // The second argument supplies a context string for the error, so the missing part is
            // reported as "job 7: no part NOPE".
            PartsDatabase.GetDesc("NOPE", () => "job 7");
        });

        Assert.Contains("Error: t.html row 2, column Part Type: \"Widget\" is none of Case", output);
        Assert.Contains("Error: t.html row 2, column Class: \"Mega\"", output);
        Assert.Contains("Error: t.html row 2, column Price: \"12a\" is not a whole number", output);
        Assert.Contains("Error: t.html row 2, column In Shop: \"maybe\" is not true or false", output);
        Assert.Contains("Error: job 7: no part NOPE", output);
        Assert.Contains("Error: t.html row 2, column Start Rigidity: \"stiff\" is not a number", output);
        // The rejected rigidity reads as 0, while the valid end value still loads.
        Assert.Equal(new[] { 0f, 0.03f }, new[] { cable.m_startRigidity, cable.m_endRigidity });
        // The C1 row has only two cells, so Colour is missing and reads as an empty string. That
        // also leaves the UI name as "Cables/ (Cables/)".
        Assert.Equal("", cables.m_colour);
        Assert.Equal("Cables/ (Cables/)", cables.GetUIName());
        // Bad cells fall back rather than dropping the row: the unknown part type yields a
        // PartDescCase, the unknown class becomes NORMAL and the bad price becomes 0. Meanwhile
        // "yes" is still read as true.
        Assert.IsType<PartDescCase>(part);
        Assert.Equal(PartDesc.Class.NORMAL, part.m_class);
        Assert.Equal(0, part.m_price);
        Assert.True(part.m_isScaleV2);
    }

    [Fact]
    public void ImportPropColumnsThatRestOnEarlierOnes()
    {
        // The DLC bundle folder under the test binaries is created inside the body and deleted in
        // the finally block. So only row A's DLC/Test path exists while the table loads.
        string bundle = Path.Combine(AppContext.BaseDirectory, "AssetBundles", "DLC", "Test");
        PartDesc a = null, b = null, c = null, d = null;
        string output = Run(() =>
        {
            // Marks app id 42 as owned; 43 stays unowned.
            SteamManager.s_ownedDLC.Add(42);
            Directory.CreateDirectory(bundle);
            try
            {
                PartsDatabase.Load(Table("Part Type|ID|In Shop|Level|Percent Through|Release Version|Exclude From Random Jobs|Is DLC|DLC Path|DLC Steam AppId",
                    "RAM|A|TRUE|1|50|1.12|FALSE|TRUE|DLC/Test|42",
                    "RAM|B|FALSE|1|50|1.12.1|FALSE|TRUE|DLC/Test|43",
                    "Cable|C|TRUE|2|150|1.4|TRUE|TRUE|DLC/None|42"), "t.html");
                a = PartsDatabase.GetDesc("A", null);
                b = PartsDatabase.GetDesc("B", null);
                c = PartsDatabase.GetDesc("C", null);
                // With this flag on, a part loaded afterwards unlocks at 0 kudos even though its
                // level and percent are set (D below).
                PartsDatabase.s_useDLC2PartKudos = true;
                PartsDatabase.Load(Table("Part Type|ID|In Shop|Level|Percent Through", "RAM|D|TRUE|1|50"), "t.html");
                d = PartsDatabase.GetDesc("D", null);
            }
            finally
            {
                // The static flag, the owned set and the folder are all put back even if loading
                // throws, so other tests see the defaults.
                PartsDatabase.s_useDLC2PartKudos = false;
                SteamManager.s_ownedDLC.Remove(42);
                Directory.Delete(bundle);
            }
        });

        // Level L starts at 500 L (L + 1) kudos; a part not in the shop never unlocks by kudos.
        Assert.Equal(2000, a.m_kudosUnlock);
        Assert.Equal(int.MaxValue, b.m_kudosUnlock);
        // C asks for 150% through level 2 and is reported as an error, yet unlocks at 6000, the
        // start of level 3 (500·3·4), i.e. 100% through. A's 2000 lies 50% of the way from 1000
        // (level 1) to 3000 (level 2).
        Assert.Equal(6000, c.m_kudosUnlock);
        Assert.Equal(0, d.m_kudosUnlock);
        Assert.Contains("Error: t.html row 4, column Percent Through: C unlocks 150% through level 2", output);
        Assert.True(a.m_excludeFromRandomJobs && !b.m_excludeFromRandomJobs && c.m_excludeFromRandomJobs);
        // A is in the shop and sellable, while C, a Cable row, is expected not to be sellable.
        Assert.True(a.m_canSell && !c.m_canSell);
        // Installed only when Steam owns the id and the bundle is there.
        Assert.True(a.m_isDLCInstalled);
        // B's id 43 is not owned, and C's DLC/None folder does not exist.
        Assert.False(b.m_isDLCInstalled || c.m_isDLCInstalled);
        // A decoration's shop tab is its For Type's.
        Assert.Equal(PartDesc.ShopCategory.GPU, PartsDatabase.GetDesc("DECO_GPU_BRACKET", null).m_shopCategory);
    }

    [Fact]
    public void ChooseCableDescMatchesStartAndEndIds()
    {
        CableDesc any = null, none = null;
        string output = Run(() =>
        {
            // Registers the cable assets that ChooseCableDesc searches.
            Program.RegisterCableAssets();
            // An empty end id accepts any end, so the cable from 117 comes back, here ending at
            // 219 with a PCIe8 plug.
            any = PartsDatabase.ChooseCableDesc("117", string.Empty);
            // No registered cable runs from 117 to 218, so the lookup returns null and prints an
            // error.
            none = PartsDatabase.ChooseCableDesc("117", "218");
        });

        Assert.Equal("219", any.m_endId);
        Assert.Equal("PCIe8", any.m_end.name);
        Assert.Null(none);
        Assert.Contains("Error: No cable from 117 to 218", output);
    }

    [Fact]
    public void FakeConnectorShowsItsCableOnlyWhileTheRealOneIsFree()
    {
        Run(() =>
        {
            PowerConnector real = new GameObject("real").AddComponent<PowerConnector>();
            PowerConnector fake = new GameObject("fake").AddComponent<PowerConnector>();
            MeshRenderer cable = new GameObject("cable").AddComponent<MeshRenderer>();
            // The fake connector watches the real one and hides its renderers once the real one
            // has its end connector.
            fake.remoteConnector = real;
            // The null entry checks that a missing renderer in the list is passed over during the
            // refresh.
            fake.toHide = new Renderer[] { cable, null };
            fake.RefreshRenderables();
            Assert.True(cable.enabled);
            real.hasEndConnector = true;
            fake.RefreshRenderables();
            Assert.False(cable.enabled);
        });
    }

    [Fact]
    public void PlugOutlineWaitsForACableAndSkipsUnchangedCalls()
    {
        Run(() =>
        {
            Plug plug = new GameObject("plug").AddComponent<Plug>();
            plug.gameObject.AddComponent<MeshRenderer>();
            // The outline component is fetched only after one frame of the engine loop.
            EngineLoop.Step();
            cakeslice.CustomOutline outline = plug.GetComponent<cakeslice.CustomOutline>();
            // Selecting a plug that has no cable leaves the outline off.
            plug.SetSelected(true, false);
            Assert.False(outline.enabled);

            plug.m_cable = new GameObject("cable");
            plug.SetSelected(true, false);
            Assert.True(outline.enabled);
            // The colour is overwritten by hand so the next identical call can show whether it did
            // any work. It is expected to leave OFF in place.
            outline.color = cakeslice.CustomOutline.OFF;
            plug.SetSelected(true, false);
            Assert.Equal(cakeslice.CustomOutline.OFF, outline.color);
        });
    }
}
