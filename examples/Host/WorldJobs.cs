/*
 * Host jobs for the workshop world: seasonal decorations, the company name plate, the garden bench,
 * the projector couch, the floor, the GPU showpiece and the video wall. Each builds what its scene
 * holds, starts the job as a player does (looking at the object in the walking state and pressing
 * the action) and prints what the player would see.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.PostProcessing;
using UnityEngine.UI;
using UnityEngine.Video;
using PCBS;

static partial class Program
{
	// Something the player can look at: a 1 m box collider at `at`, fields set, then activated.
	public static T Interactable<T>(string name, Vector3 at, Action<T> set) where T : MonoInteractable
	{
		// The collider, the component and the fields from `set` are all added before Activate, so
		// the component's Awake and OnEnable already see the filled fields when the object turns
		// on.
		GameObject go = Inactive(name);
		go.transform.position = at;
		// A 1 m cube around `at` gives a look ray something to hit.
		Add<BoxCollider>(go, c => c.size = Vector3.one);
		T it = Add(go, set);
		Activate(go);
		return it;
	}

	static MusicManager Music()
	{
		// Decorations and Couch read this manager's track list and its AudioSource afterwards.
		return Woken<MusicManager>("Music", m => m.m_tracks.Add(Clip("WorkshopTheme")));
	}

	// A lookout spot (bench, couch) with its prompt term and a view 1 m up, 1 m nearer.
	public static T Lookout<T>(string term, Action<T> set) where T : MonoInteractable
	{
		GameObject view = new GameObject("View");
		view.transform.position = new Vector3(0, 1, 2);
		// The object takes the type's name, for example FD_GardenBench, and stands 3 m out at
		// (0,0,3). The lookout settings and prompt are written before the caller's `set` runs, so
		// `set` can still override them.
		return Interactable<T>(typeof(T).Name, new Vector3(0, 0, 3), l =>
		{
			Serialized(l, "m_lookoutSettings", new LookoutSettings { m_view = view.transform });
			Serialized(l, "m_interactionPrompt", term);
			set(l);
		});
	}

	static string F(float v)
	{
		// Invariant culture keeps the decimal point fixed whatever the machine's culture, so 0.5f
		// always prints as "0.50".
		return v.ToString("0.00", CultureInfo.InvariantCulture);
	}

	static string Rgb(Color c)
	{
		// Alpha is left out: Color(1, 0.5, 0, 1) prints as "(1.00,0.50,0.00)".
		return "(" + F(c.r) + "," + F(c.g) + "," + F(c.b) + ")";
	}

	static Color Pixel(Texture texture, int x, int y)
	{
		Texture2D read = texture as Texture2D;
		if (read == null)
		{
			// Any texture that is not a Texture2D is cast to RenderTexture, made the active target
			// and copied whole into a new readable RGBA32 texture.
			RenderTexture.active = (RenderTexture)texture;
			read = new Texture2D(texture.width, texture.height, TextureFormat.RGBA32, false);
			read.ReadPixels(new Rect(0, 0, texture.width, texture.height), 0, 0);
		}
		// Pixels are row-major from the bottom-left corner. On a 64-wide texture, (32,16) is index
		// 16*64+32 = 1056.
		return read.GetPixels()[y * texture.width + x];
	}

	// Steps `seconds` of frames in `lines` parts, printing what() after each part.
	static void Watch(float seconds, int lines, Func<string> what)
	{
		for (int i = 1; i <= lines; i++)
		{
			// Each part steps seconds*60/lines frames, rounded: 1 s in 4 parts is 15 frames a
			// part. The printed time is the exact fraction, not the rounded frame count.
			Step((int)Math.Round(seconds * 60 / lines));
			Say("  t=" + F(seconds * i / lines) + "s " + what());
		}
	}

	static string Names(IEnumerable<GameObject> objects)
	{
		string names = string.Join(", ", objects.Select(o => o.name));
		// An empty sequence prints "none" rather than an empty string.
		return names.Length > 0 ? names : "none";
	}

	// decorations [christmas|halloween...]: clicks the named switches in turn.
	public static void Decorations(string[] args)
	{
		WorkshopScene(GameMode.FREEBUILD);
		MusicManager music = Music();
		PostProcessingProfile day = new PostProcessingProfile { name = "WorkshopDay" };
		PostProcessingProfile night = new PostProcessingProfile { name = "WorkshopNight" };
		foreach (string name in new[] { "WorkshopCamera", "OverviewCamera" })
		{
			// Both cameras get the same day and night profiles.
			LightsCamera(Add<Camera>(Inactive(name)).gameObject, day, night);
		}
		GameObject plant = new GameObject("PlainPlant");
		// The plant starts the shown list. Each switch adds its own objects to it, so the list
		// ends as PlainPlant, ChristmasTree, FairyLights, Pumpkins, Cobwebs.
		List<GameObject> decor = new List<GameObject> { plant };
		DecorationSwitch christmas = DecorationSwitch<ChristmasDecorationSwitch>("Christmas", new Vector3(-1, 0, 3), plant, decor, "ChristmasTree", "FairyLights");
		DecorationSwitch halloween = DecorationSwitch<HalloweenDecorationSwitch>("Halloween", new Vector3(1, 0, 3), plant, decor, "Pumpkins", "Cobwebs");
		// One Step runs before the first report.
		Step();
		ReportDecorations(decor, music);
		foreach (string arg in args)
		{
			Say("> " + arg);
			// Only "halloween" picks the Halloween switch. Any other word, such as "easter",
			// clicks the Christmas switch.
			Interact(arg == "halloween" ? halloween : christmas, PCBSInput.m_action);
			ReportDecorations(decor, music);
		}
	}

	static DecorationSwitch DecorationSwitch<T>(string name, Vector3 at, GameObject plant, List<GameObject> decor, params string[] shown) where T : DecorationSwitch
	{
		// Each switch's own objects are created here and appended to the shared list that the
		// report reads.
		GameObject[] show = shown.Select(n => new GameObject(n)).ToArray();
		decor.AddRange(show);
		// Every name is derived from `name`. "Christmas" yields the object ChristmasSwitch, the
		// profiles ChristmasDay and ChristmasNight, and the clip ChristmasTune. Both switches hide
		// the same plant.
		return Interactable<T>(name + "Switch", at, s =>
		{
			Serialized(s, "m_lightsOnProfile", new PostProcessingProfile { name = name + "Day" });
			Serialized(s, "m_lightsOffProfile", new PostProcessingProfile { name = name + "Night" });
			Serialized(s, "m_objectsToShow", show);
			Serialized(s, "m_objectsToHide", new[] { plant });
			Serialized(s, "m_customTune", Clip(name + "Tune"));
		});
	}

	static void ReportDecorations(List<GameObject> decor, MusicManager music)
	{
		// Only objects active in their own right are listed.
		Say("objects shown: " + Names(decor.Where(o => o.activeSelf)));
		// FindObjectsOfTypeAll also returns inactive cameras. Only those carrying
		// CheckWorkshopLights are reported.
		foreach (Camera cam in Resources.FindObjectsOfTypeAll<Camera>().Where(c => c.GetComponent<CheckWorkshopLights>()))
		{
			Say("camera " + cam.name + ": profile " + cam.GetComponent<PostProcessingBehaviour>().profile.name);
		}
		AudioSource playing = music.GetComponent<AudioSource>();
		// A clip name is shown only while the AudioSource is playing.
		Say("music tracks: " + string.Join(", ", music.m_tracks.Select(t => t.name)) + " (playing " + (playing.isPlaying ? playing.clip.name : "none") + ")");
		foreach (SaveLoadSystem.SaveGameInfo save in SaveLoadSystem.GetSaveGames())
		{
			// Each save is summed up by the second line of its file.
			Say("save " + save.m_header.m_name + " [" + save.m_header.m_gameMode + "]: " + System.IO.File.ReadAllLines(save.m_path)[1]);
		}
	}

	// name-plate MODE NAME SHARES [rename NEW]
	public static void NamePlate(string[] args)
	{
		GameController game = WorkshopScene(GameMode.FREE_BUILD);
		// args[1] is the business name and args[2] the share fraction, parsed invariantly, such as
		// "0.6".
		CareerStatus career = Woken<CareerStatus>("Career", c => { c.m_businessName = args[1]; c.m_shares = float.Parse(args[2], CultureInfo.InvariantCulture); });
		GameObject renameUI = Inactive("RenameCompanyUI");
		// The rename UI is kept inactive. It is later read as active or not to tell whether
		// pressing the plate opened the rename screen.
		WorkshopUI.m_renameCompany = renameUI.transform;
		GameObject parts = Inactive("PlateParts");
		Text text = Add<Text>(parts);
		Camera textCamera = Add<Camera>(parts);
		MeshRenderer mesh = Add<MeshRenderer>(parts);
		Activate(parts);
		// The renderer's part: the text camera draws its text into its target texture.
		Camera.onPostRender += cam =>
		{
			if (cam == textCamera)
			{
				DrawLetters(cam.targetTexture, text.text);
			}
		};
		CompanyNamePlate plate = Interactable<CompanyNamePlate>("NamePlate", new Vector3(0, 0, 3), p => { p.m_text = text; p.m_textCamera = textCamera; p.m_nameMesh = mesh; });
		// These frames run before a game mode is set, so the first line shows the text while the
		// game is still loading.
		Step(3);
		Say("while the game loads: text \"" + text.text + "\"");
		// The mode name is matched ignoring case, so "free_build" selects FREE_BUILD.
		game.m_gameMode = (GameMode)Enum.Parse(typeof(GameMode), args[0], true);
		Step(2);
		ReportPlate(text, mesh);
		Interact(plate, PCBSInput.m_action);
		Say("state: " + game.GetCurrentGameState() + (renameUI.activeSelf ? ", showing " + renameUI.name : ""));
		// Renaming happens only when args[3] is "rename", a new name follows and the plate
		// actually showed the rename UI.
		if (args.Length > 4 && args[3] == "rename" && renameUI.activeSelf)
		{
			// SetBusinessName also raises CareerStatus.s_onBusinessNameChanged.
			career.SetBusinessName(args[4]);
			Press(PCBSInput.m_exit);
			Say("renamed; state: " + game.GetCurrentGameState());
			ReportPlate(text, mesh);
		}
	}

	// Letters as the text renderer would draw them: white opaque cells 16x40, 24 apart, centred.
	static void DrawLetters(RenderTexture target, string line)
	{
		Color[] pixels = new Color[target.width * target.height];
		// Letters are centred as a block. On a 256-wide target, "ACME" takes 4*24 = 96 pixels, so
		// x0 = 80 and the cells start at 80, 104, 128 and 152.
		int x0 = (target.width - line.Length * 24) / 2;
		for (int i = 0; i < line.Length; i++)
		{
			// A space still takes its 24 pixels but leaves its cell empty. The target must be at
			// least 148 rows tall and wide enough for the whole line.
			for (int x = 0; x < 16 && line[i] != ' '; x++)
			{
				for (int y = 108; y < 148; y++)
				{
					pixels[y * target.width + x0 + i * 24 + x] = Color.white;
				}
			}
		}
		// Pixels never drawn keep default(Color), which is transparent black.
		Texture2D drawn = new Texture2D(target.width, target.height, TextureFormat.RGBA32, false);
		drawn.SetPixels(pixels);
		Graphics.CopyTexture(drawn, 0, 0, target, 0, 0);
	}

	static void ReportPlate(Text text, MeshRenderer mesh)
	{
		Texture normal = mesh.material.GetTexture("_BumpMap");
		// This uses the same centring formula as DrawLetters, so the samples land on the first
		// letter only if the normal map is as wide as the drawn texture.
		int x0 = (normal.width - text.text.Length * 24) / 2;
		Say("text: \"" + text.text + "\"");
		// Row 128 lies inside the letter rows 108 to 147. Column x0+15 is the cell's last column
		// and row 147 its top row. (4,4) is outside every cell.
		Say("normal map at the first letter: left edge " + Rgb(Pixel(normal, x0, 128)) + ", middle " + Rgb(Pixel(normal, x0 + 8, 128))
			+ ", right edge " + Rgb(Pixel(normal, x0 + 15, 128)) + ", top edge " + Rgb(Pixel(normal, x0 + 8, 147)) + ", background " + Rgb(Pixel(normal, 4, 4)));
	}

	// bench SECONDS: relax on the garden bench, watch the time of day blend, then leave.
	public static void Bench(string[] args)
	{
		float seconds = float.Parse(args[0], CultureInfo.InvariantCulture);
		GameController game = WorkshopScene(GameMode.FREEBUILD);
		SoundPlayer.Get().m_FD_relaxModeMusic = Clip("RelaxMusic");
		DayNightCycle sun = Woken<DayNightCycle>("Sun");
		// The extras start inactive, so the report shows whether sitting turns them on.
		List<GameObject> extras = new List<GameObject> { Inactive("Fireflies"), Inactive("Lantern") };
		FD_GardenBench bench = Lookout<FD_GardenBench>("InWorldActions/FD_GARDEN_BENCH", b =>
		{
			Serialized(b, "m_dayNightCycle", sun);
			Serialized(b, "m_timeOfDay", 20.0f);
			Serialized(b, "m_transitionDuration", seconds);
			Serialized(b, "m_extras", extras);
		});
		Step();
		Func<string> report = () => "time of day " + F(sun.TimeOfDay);
		Say(report());
		Interact(bench, PCBSInput.m_action);
		// The relax music's source is looked up by clip name among the sound player's sources. If
		// none is found, the report shows "none".
		AudioSource music = SoundPlayer.Get().m_sounds.Values.FirstOrDefault(s => s.clip.name == "RelaxMusic");
		Say("state: " + game.GetCurrentGameState() + ", camera at " + Camera.main.transform.position + ", extras on: " + Names(extras.Where(e => e.activeSelf)) + ", music: " + (music && music.isPlaying ? music.clip.name : "none"));
		Watch(seconds, 4, report);
		Press(PCBSInput.m_exit);
		Say("left: " + State() + ", extras on: " + Names(extras.Where(e => e.activeSelf)));
		// After leaving, the watch lasts at least 5.5 s. With 2 s given, that is 5.5 s in four
		// parts of round(82.5) = 82 frames. A destroyed or missing source prints "stopped".
		Watch(Mathf.Max(seconds, 5.5f), 4, () => report() + ", music " + (music ? "volume " + F(music.volume) : "stopped"));
	}

	// couch: watch a movie from the projector couch, then leave.
	public static void Couch(string[] args)
	{
		WorkshopScene(GameMode.FREEBUILD);
		MusicManager music = Music();
		GameObject screen = Inactive("ProjectorVideo");
		VideoPlayer video = Add<VideoPlayer>(screen);
		AudioSource sound = Add<AudioSource>(screen);
		// Audio track 0 of the video goes to this AudioSource, so the report can check whether the
		// sound player tracks the movie's sound.
		video.SetTargetAudioSource(0, sound);
		FD_ProjectorCouch couch = Lookout<FD_ProjectorCouch>("InWorldActions/FD_PROJECTOR_COUCH", c => Serialized(c, "m_videoPlayer", video));
		Step();
		Action report = () => Say(State() + ", video " + (screen.activeSelf ? "on" : "off") + ", music volume "
			+ music.GetComponent<AudioSource>().volume + ", movie sound " + (SoundPlayer.Get().m_sounds.ContainsValue(sound) ? "tracked" : "not tracked"));
		// The same report runs before sitting, while seated and after leaving.
		report();
		Interact(couch, PCBSInput.m_action);
		report();
		Press(PCBSInput.m_exit);
		report();
	}

	// floor: the player walks from the workshop onto the lawn; the floor under them is read.
	public static void Floor(string[] args)
	{
		WorkshopScene(GameMode.FREEBUILD);
		foreach (var floor in new[] { ("WorkshopFloor", FloorMaterial.Wood, 0f), ("Lawn", FloorMaterial.Grass, 10f) })
		{
			GameObject go = Inactive(floor.Item1);
			go.transform.position = new Vector3(floor.Item3, 0, 0);
			// The two 10 m slabs are centred at x=0 and x=10, so they meet at x=5.
			Add<BoxCollider>(go, c => c.size = new Vector3(10, 0.2f, 10));
			Add<FloorInfo>(go, f => Serialized(f, "m_material", floor.Item2));
			Activate(go);
		}
		foreach (float x in new[] { 0f, 10f })
		{
			Camera.main.transform.position = new Vector3(x, 1.7f, 0);
			RaycastHit hit;
			// The ray starts at eye height, 1.7 m, and reaches down 5 m. The slab tops at y=0.1
			// are within reach.
			if (Physics.Raycast(new Ray(Camera.main.transform.position, new Vector3(0, -1, 0)), out hit, 5f))
			{
				Say("player at x=" + x + ": on " + hit.collider.name + ", material " + hit.collider.GetComponent<FloorInfo>().Material);
			}
		}
	}

	// gpu NAME: admire the GPU showpiece.
	public static void Gpu(string[] args)
	{
		WorkshopScene(GameMode.FREEBUILD);
		Animator animator = Woken<Animator>("GPUModel");
		// All arguments are joined with spaces, so "Big" "Card" becomes the part name "Big Card".
		JALNOVEX_GPU_Interactable gpu = Interactable<JALNOVEX_GPU_Interactable>("GPUShowpiece", new Vector3(0, 0, 3), g => { g.partName = string.Join(" ", args); g.GPU_Animator = animator; });
		Interact(gpu, PCBSInput.m_action);
		Say("animator triggers: " + string.Join(", ", animator.m_triggers));
	}

	// video-wall [WORKSHOPDIR] [press...]: Workshop wallpapers are the folders under WORKSHOPDIR.
	public static void VideoWall(string[] args)
	{
		// A first argument other than "press" is taken as the workshop folder. It is set before
		// the scene is built.
		if (args.Length > 0 && args[0] != "press")
		{
			SteamWorkshopManager.s_workshopDir = args[0];
		}
		WorkshopScene(GameMode.FREEBUILD);
		GameObject videoObject = Inactive("WallVideo");
		// The wall renders into a 64x32 texture. The report samples its centre pixel (32,16).
		VideoPlayer video = Add<VideoPlayer>(videoObject, v => v.targetTexture = new RenderTexture(64, 32, 0));
		List<Sprite> sprites = new List<Sprite>();
		foreach (var picture in new[] { ("Sunset", new Color(1, 0.5f, 0, 1)), ("Forest", new Color(0, 0.5f, 0, 1)) })
		{
			Texture2D texture = new Texture2D(8, 8, TextureFormat.RGBA32, false);
			// Each picture is a plain 8x8 colour: Sunset is (1,0.5,0) and Forest is (0,0.5,0),
			// which tells them apart in the sampled pixel.
			texture.Clear(picture.Item2);
			Sprite sprite = Sprite.Create(texture, new Rect(0, 0, 8, 8), new Vector2(0.5f, 0.5f));
			sprite.name = picture.Item1;
			sprites.Add(sprite);
		}
		JALNOVEX_VideoWall_Interactable wall = Interactable<JALNOVEX_VideoWall_Interactable>("VideoWall", new Vector3(0, 0, 3), w => { w.videoPlayer = video; w.wallPapers = sprites; });
		Step();
		Say("workshop wallpapers: " + Singleton<SteamWorkshopManager>.Instance.GetSubscribedItemPaths().Length + ", pictures: " + string.Join(", ", sprites.Select(s => s.name)));
		Action report = () => Say("wallpaper index " + WorkshopController.Get().VideoWallWallpaperIndex + ": video " + (videoObject.activeSelf ? "on" : "off")
			+ ", wall pixel " + Rgb(Pixel(video.targetTexture, 32, 16)));
		report();
		// Each "press" argument presses the wall once and reports. Other arguments are ignored
		// here, so "dir press press" gives two presses.
		foreach (string arg in args.Where(a => a == "press"))
		{
			Interact(wall, PCBSInput.m_action);
			report();
		}
	}
}
