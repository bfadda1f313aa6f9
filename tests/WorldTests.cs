/*
 * Tests of the workshop world jobs (decorations, name plate, bench, couch, floor, GPU showpiece,
 * video wall) run through the host as a player starts them, then of the rules they rest on: saves,
 * free hands, the share threshold and the video wall's cycle.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.PostProcessing;
using UnityEngine.Video;
using Xunit;

public class WorldTests : IDisposable
{
    readonly string m_dir = Path.Combine(Path.GetTempPath(), "world-tests-" + Guid.NewGuid().ToString("N"));

    public WorldTests()
    {
        EngineLoop.Reset();
        SaveLoadSystem.s_folder = Path.Combine(m_dir, "Saves");
    }

    public void Dispose()
    {
        SteamWorkshopManager.s_workshopDir = null;
        UserWallPaper.s_path = null;
        if (Directory.Exists(m_dir))
        {
            Directory.Delete(m_dir, true);
        }
    }

    /// <summary>
    /// Runs a job with its command-line style arguments and returns all the host printed meanwhile,
    /// which the tests then match with Contains or split into lines.
    /// </summary>
    static string Run(Action<string[]> job, params string[] args)
    {
        return HostOutput.Capture(() => job(args));
    }

    /// <summary>
    /// Creates the parent folders first, because File.WriteAllBytes throws when the directory is
    /// missing. The base64 text is decoded to raw bytes and written unchanged.
    /// </summary>
    static void Png(string path, string base64)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllBytes(path, Convert.FromBase64String(base64));
    }

    /// <summary>
    /// Base64 PNG bytes that Png writes to disk. The tests depend only on the colours they assert
    /// after the images load.
    /// </summary>
    const string c_red = "iVBORw0KGgoAAAANSUhEUgAAAAIAAAACCAIAAAD91JpzAAAAEElEQVR4nGP4z8AARAwQCgAf7gP9i18U1AAAAABJRU5ErkJggg==";
    const string c_blue = "iVBORw0KGgoAAAANSUhEUgAAAAIAAAACCAIAAAD91JpzAAAAD0lEQVR4nGNgYPgPRmAKABf2A/1+6zfzAAAAAElFTkSuQmCC";

    // ---- one test per job ----

    [Fact]
    public void DecorationsSwapAndAutosave()
    {
        // There are three presses: Christmas on, a switch to Halloween, then Halloween again,
        // which turns the decorations off and brings back the plain workshop, camera profile and
        // theme music.
        string output = Run(Program.Decorations, "christmas", "halloween", "halloween");
        // Splitting on the prompt marker leaves steps[0] as the text before the first prompt and
        // steps[1] to steps[3] as each press's output, so each assertion is tied to one press.
        string[] steps = output.Split("> ");
        Assert.Contains("ChristmasSwitch: [Mouse0] Christmas decorations", steps[1]);
        Assert.Contains("objects shown: ChristmasTree, FairyLights", steps[1]);
        Assert.Contains("camera WorkshopCamera: profile ChristmasDay", steps[1]);
        Assert.Contains("music tracks: WorkshopTheme, ChristmasTune (playing ChristmasTune)", steps[1]);
        Assert.Contains("save FreeBuildAutoSave [FREEBUILD]: {\"decorations\":[\"Christmas\"]", steps[1]);
        Assert.Contains("objects shown: Pumpkins, Cobwebs", steps[2]);
        Assert.Contains("camera OverviewCamera: profile HalloweenDay", steps[2]);
        Assert.Contains("music tracks: WorkshopTheme, HalloweenTune", steps[2]);
        Assert.Contains("[\"Halloween\"]", steps[2]);
        Assert.Contains("HalloweenSwitch: [Mouse0] Turn decorations off", steps[3]);
        Assert.Contains("objects shown: PlainPlant", steps[3]);
        Assert.Contains("camera WorkshopCamera: profile WorkshopDay", steps[3]);
        Assert.Contains("music tracks: WorkshopTheme (playing WorkshopTheme)", steps[3]);
    }

    [Fact]
    public void NamePlateDrawsNameAndRenames()
    {
        // The arguments are the mode, the company name, the share fraction, then a rename action
        // and the new name. 0.6 is above the 50% share threshold that blocks renaming at 0.2 in
        // the last test.
        string output = Run(Program.NamePlate, "career", "Acme PCs", "0.6", "rename", "Zed");
        Assert.Contains("while the game loads: text \"\"", output);
        Assert.Contains("text: \"Acme PCs\"", output);
        Assert.Contains("left edge (0.81,0.75,1.00), middle (0.75,0.75,1.00), right edge (0.69,0.75,1.00), top edge (0.75,0.69,1.00)", output);
        Assert.Contains("NamePlate: [Mouse0] Rename company", output);
        Assert.Contains("state: UI, showing RenameCompanyUI", output);
        Assert.Contains("text: \"Zed\"", output);
    }

    [Fact]
    public void BenchBlendsTimeOfDayAndBack()
    {
        // The argument is the time spent seated. The output shows time of day reaching 20.00 at
        // t=2.00s, then, after leaving, returning to 12.00 by t=5.50s with the music stopped.
        string output = Run(Program.Bench, "2");
        Assert.Contains("state: LookoutState", output);
        Assert.Contains("extras on: Fireflies, Lantern, music: RelaxMusic", output);
        Assert.Contains("t=2.00s time of day 20.00", output);
        Assert.Contains("left: state WalkingState, extras on: none", output);
        Assert.Contains("t=5.50s time of day 12.00, music stopped", output);
    }

    [Fact]
    public void CouchPlaysMovieAndRestores()
    {
        string[] lines = Run(Program.Couch).Split('\n').Where(l => l.StartsWith("state")).ToArray();
        Assert.Equal("state WalkingState, video off, music volume 1, movie sound not tracked", lines[0].Trim());
        Assert.Equal("state LookoutState, video on, music volume 0, movie sound tracked", lines[1].Trim());
        Assert.Equal("state WalkingState, video off, music volume 1, movie sound not tracked", lines[2].Trim());
    }

    [Fact]
    public void FloorUnderThePlayer()
    {
        string output = Run(Program.Floor);
        Assert.Contains("on WorkshopFloor, material Wood", output);
        Assert.Contains("on Lawn, material Grass", output);
    }

    [Fact]
    public void GpuShowpieceFiresItsTrigger()
    {
        // The two arguments make up the GPU's display name, which appears in the interaction
        // prompt.
        string output = Run(Program.Gpu, "RTX", "9000");
        Assert.Contains("GPUShowpiece: [Mouse0] Play with the RTX 9000", output);
        Assert.Contains("animator triggers: tInteract", output);
    }

    [Fact]
    public void VideoWallCyclesEverySource()
    {
        // Two workshop folders, each holding a wall.png, give the wall two image sources. Six
        // presses step from the video (-1) through indices 0 to 4 and wrap back to the video. The
        // wall pixel keeps its last drawn colour at index 0 and again at -1, as the expected lines
        // show.
        string workshop = Path.Combine(m_dir, "Workshop");
        Png(Path.Combine(workshop, "1", "wall.png"), c_red);
        Png(Path.Combine(workshop, "2", "wall.png"), c_blue);
        string[] lines = Run(Program.VideoWall, workshop, "press", "press", "press", "press", "press", "press")
            .Split('\n').Where(l => l.StartsWith("wallpaper")).Select(l => l.Trim()).ToArray();
        Assert.Equal(new[]
        {
            "wallpaper index -1: video on, wall pixel (0.00,0.00,0.00)",
            "wallpaper index 0: video off, wall pixel (0.00,0.00,0.00)",
            "wallpaper index 1: video off, wall pixel (1.00,0.00,0.00)",
            "wallpaper index 2: video off, wall pixel (0.00,0.00,1.00)",
            "wallpaper index 3: video off, wall pixel (1.00,0.50,0.00)",
            "wallpaper index 4: video off, wall pixel (0.00,0.50,0.00)",
            "wallpaper index -1: video on, wall pixel (0.00,0.50,0.00)",
        }, lines);
    }

    // ---- rules the jobs rest on ----

    [Fact]
    public void AutosaveOnlyInFreeBuildAndListedWithItsMode()
    {
        // The scene starts in career mode, so the first autosave must write nothing, which the
        // empty save list confirms.
        GameController game = Program.WorkshopScene(GameMode.CAREER);
        SaveLoadSystem saves = WorkshopController.Get().slsys;
        saves.FreebuildAutoSave();
        Assert.Empty(SaveLoadSystem.GetSaveGames());
        SaveLoadSystem.Save("Career 1", GameMode.CAREER);
        // Changing the mode on the running controller is enough for the next autosave to write.
        // The save list reports each header's name and mode in the order shown.
        game.m_gameMode = GameMode.FREEBUILD;
        saves.FreebuildAutoSave();
        Assert.Equal(new[] { "Career 1 CAREER", "FreeBuildAutoSave FREEBUILD" },
            SaveLoadSystem.GetSaveGames().Select(x => x.m_header.m_name + " " + x.m_header.m_gameMode));
    }

    [Fact]
    public void VideoWallWithoutVideoShowsTheUserWallpaperAndWrapsToIt()
    {
        // The wall gets a user wallpaper at index 0 and one extra sprite but no video, so presses
        // cycle from 0 to 1 and wrap to 0.
        UserWallPaper.s_path = Path.Combine(m_dir, "wallpaper.png");
        Png(UserWallPaper.s_path, c_red);
        Program.WorkshopScene(GameMode.FREEBUILD);
        RenderTexture target = new RenderTexture(4, 4, 0);
        Texture2D blue = new Texture2D(2, 2, TextureFormat.RGBA32, false);
        blue.Clear(new Color32(0, 0, 255, 255));
        JALNOVEX_VideoWall_Interactable wall = Program.Interactable<JALNOVEX_VideoWall_Interactable>("Wall", new Vector3(0, 0, 3), w =>
        {
            w.fallbackTargetTexture = target;
            w.wallPapers.Add(Sprite.Create(blue, new Rect(0, 0, 2, 2), new Vector2(0.5f, 0.5f)));
        });
        Program.Step();
        // Pixel 5 of the 4x4 target is at row 1, column 1, inside the drawn image. A 0.5 threshold
        // on its red, then blue, channel classes it as red, blue or black.
        Func<string> shown = () => WorkshopController.Get().VideoWallWallpaperIndex + " " + (target.m_pixels[5].r > 0.5f ? "red" : target.m_pixels[5].b > 0.5f ? "blue" : "black");
        Assert.Equal("0 red", shown());
        Program.Interact(wall, PCBSInput.m_action);
        Assert.Equal("1 blue", shown());
        Program.Interact(wall, PCBSInput.m_action);
        Assert.Equal("0 red", shown());
        // Both textures are destroyed and the path is cleared, so when the wall is then asked for
        // the video (-1), it lands on index 0 and draws black.
        UnityEngine.Object.DestroyImmediate(blue);
        UnityEngine.Object.DestroyImmediate(UserWallPaper.Get());
        UserWallPaper.s_path = null;
        wall.PresentWallpaper(-1);
        Assert.Equal("0 black", shown());
        // After one more engine step, FindObjectOfType must find no Texture2D still alive.
        Program.Step();
        Assert.Null(UnityEngine.Object.FindObjectOfType<Texture2D>());
    }

    [Fact]
    public void LookoutSpotsNeedFreeHands()
    {
        Program.WorkshopScene(GameMode.FREEBUILD);
        // The bench needs a DayNightCycle placed in its serialized field. The couch needs no extra
        // setup.
        FD_GardenBench bench = Program.Lookout<FD_GardenBench>("InWorldActions/FD_GARDEN_BENCH", b => Program.Serialized(b, "m_dayNightCycle", Program.Add<DayNightCycle>(new GameObject("Sun"))));
        FD_ProjectorCouch couch = Program.Lookout<FD_ProjectorCouch>("InWorldActions/FD_PROJECTOR_COUCH", c => { });
        // Any carried object empties both spots' interaction lists. With free hands the two spots
        // offer two interactions in all.
        WorkshopController.Get().m_carriedObject = new GameObject("Box");
        Assert.Empty(bench.GetInteractions().Concat(couch.GetInteractions()));
        WorkshopController.Get().m_carriedObject = null;
        Assert.Equal(2, bench.GetInteractions().Concat(couch.GetInteractions()).Count());
    }

    [Fact]
    public void NamePlateBelowTheShareThresholdAndInFreeBuild()
    {
        // 0.2 is below the 50% threshold, so the player gets the message and stays in WalkingState
        // instead of entering the rename UI.
        string career = Run(Program.NamePlate, "career", "Acme", "0.2");
        Assert.Contains("NamePlate: You need 50% of the shares to rename the company", career);
        Assert.Contains("state: WalkingState", career);
        // Resets the engine loop between the two runs, because the constructor reset covers only
        // the first run.
        EngineLoop.Reset();
        // In free build the plate shows "Free Build" in place of the given company name and offers
        // no prompt, even with all shares.
        string free = Run(Program.NamePlate, "freebuild", "Acme", "1");
        Assert.Contains("text: \"Free Build\"", free);
        Assert.Contains("NamePlate: no prompt", free);
    }
}
