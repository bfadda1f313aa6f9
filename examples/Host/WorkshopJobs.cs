/*
 * Host jobs hud, lights, cupboard, delivery, and the in-world scene helpers.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.PostProcessing;
using UnityEngine.UI;

static partial class Program
{
	// Woken together, the game controller first: the main camera (the player), the HUD (four prompt
	// slots, in the DLC prompt row under a DLC story), the workshop controller and its UI panels.
	public static GameController WorkshopScene(GameMode mode)
	{
		GameObject root = Inactive("Workshop");
		Add<GameController>(root, c => c.m_gameMode = mode);
		GameObject cam = Child("Main Camera", root.transform);
		cam.tag = "MainCamera";
		Add<Camera>(cam);
		Add<WorkshopController>(root, w => w.PlayerController = cam.transform);
		HUD(root.transform, mode == GameMode.DLC_ESPORTS || mode == GameMode.DLC_ITSUPPORT);
		Transform panels = Add<WorkshopUI>(Child("WorkshopUI", root.transform)).transform;
		Add<StorageUI>(UI("Storage", panels), s => s.m_list = Add<Text>(UI("List", s.transform))).gameObject.SetActive(false);
		Add<Manifest>(UI("Manifest", panels), m => m.m_list = Add<Text>(UI("List", m.transform))).gameObject.SetActive(false);
		Activate(root);
		return GameController.Get();
	}

	// The HUD (CommonUI) under an inactive root, woken with it.
	public static void HUD(Transform root, bool dlc)
	{
		GameObject hud = Child("CommonUI", root);
		Transform h = hud.transform;
		GameObject dlcRoot = UI("DLC prompts", h);
		dlcRoot.rectTransform().anchoredPosition = new Vector2(0, -400);
		Add<HorizontalLayoutGroup>(dlcRoot, g => g.spacing = 20);
		for (int i = 0; i < 4; i++)
		{
			GameObject slot = UI("Prompt " + (i + 1), dlc ? dlcRoot.transform : h);
			slot.rectTransform().anchoredPosition = new Vector2(0, dlc ? 0 : -400);
			Add<WorldInteractionInfo>(slot, w => w.m_label = Add<Text>(UI("Label", slot.transform)));
		}
		Add<InputIcon>(UI("Icons", h));
		Add<MessageBox>(UI("Message box", h), m =>
		{
			m.m_title = Add<Text>(UI("Title", m.transform));
			m.m_body = Add<Text>(UI("Body", m.transform));
			m.m_yes = Add<Button>(UI("Yes", m.transform));
			m.m_no = Add<Button>(UI("No", m.transform));
		}).gameObject.SetActive(false);
		Add<InGameMenu>(UI("Menu", h)).gameObject.SetActive(false);
		Add<CommonUI>(hud, c =>
		{
			c.crosshairTexture = Add<Image>(UI("Crosshair", h));
			c._backButton = Add<Button>(UI("Back", h));
			c._backButton.gameObject.SetActive(false);
			c._dlcActionRoot = dlcRoot.transform;
			c._dlcActionBackground = Add<Image>(UI("DLC background", h));
			c.alternativeWorldInteractionPosY = -200;
		});
	}

	// The player steps in front of the target, reads the prompts shown, presses the input (if any).
	public static void Interact(MonoInteractable target, InputBase input)
	{
		Transform cam = Camera.main.transform;
		cam.position = target.GetComponentInChildren<Collider>().bounds.center - cam.forward * 1.5f;
		Step();
		Say("looking at " + target.name + ": " + (CommonUI.actions[0].gameObject.activeSelf ? string.Join(" | ", ShownPrompts()) : "no prompt") + (input != null ? "; press " + input.m_key : ""));
		if (input != null)
			Press(input);
	}

	// The prompts the HUD shows: "[KEY] text".
	public static string[] ShownPrompts()
	{
		return CommonUI.actions.Where(a => a.gameObject.activeSelf)
			.Select(a => string.Concat(a.GetComponentsInChildren<Text>().Where(t => t != a.m_label).Select(t => "[" + t.text + "] ")) + a.m_label.text).ToArray();
	}

	static string State()
	{
		return "state " + GameController.Get().GetCurrentGameState();
	}

	// hud [WIDTH...] [joystick]: prompts of the given widths laid out, crosshair, back icon.
	static void Hud(string[] args)
	{
		PCBSInput.m_inputMode = args.Contains("joystick") ? PCBSInput.Mode.JOYSTICK : PCBSInput.Mode.KEYBOARD;
		WorkshopScene(GameMode.FREEBUILD);
		Step();
		float[] widths = args.Where(a => a != "joystick").Select(float.Parse).ToArray();
		for (int i = 0; i < widths.Length; i++)
			CommonUI.actions[i].gameObject.rectTransform().sizeDelta = new Vector2(widths[i], 40);
		CommonUI.ShowWorldInteractionInfo(widths.Select((w, i) => new WorldInteraction("Prompt " + (i + 1), (WorldInteraction.Control)(1 + i % 3), null)).ToList());
		string[] shown = ShownPrompts();
		for (int i = 0; i < 4; i++)
			Say("slot " + (i + 1) + ": " + (i < shown.Length ? shown[i] + " at " + CommonUI.actions[i].transform.localPosition : "cleared"));
		for (int i = 0; i < 2; i++)
		{
			CommonUI.MoveWorldInteractionPrompts(i == 0);
			Say("prompts moved " + (i == 0 ? "down" : "back") + ": y " + CommonUI.actions[0].transform.localPosition.y);
		}
		Image cross = CommonUI.s_instance.crosshairTexture;
		for (int i = 0; i < 3; i++)
		{
			if (i == 1)
				GameController.Get().SetCurrentState(new UIState(CommonUI.inGameMenu.gameObject));
			if (i == 2)
				Press(PCBSInput.m_exit);
			Say(State() + ", crosshair " + (cross.enabled ? "on" : "off") + " at " + cross.transform.position);
		}
		Text icon = CommonUI.backButton.GetComponentInChildren<Text>(true);
		Say("back icon: " + (icon ? icon.text + " at x " + icon.transform.position.x : "none"));
	}

	// lights [toggle...]: the light switch clicked; each camera's profile.
	static void Lights(string[] args)
	{
		WorkshopScene(GameMode.FREEBUILD);
		GameObject[] cameras = { Camera.main.gameObject, Add<Camera>(Inactive("Monitor camera")).gameObject };
		foreach (GameObject cam in cameras)
			LightsCamera(cam, new PostProcessingProfile { name = "Lights on" }, new PostProcessingProfile { name = "Lights off" });
		LightSwitch light = Interactable<LightSwitch>("Light switch", new Vector3(0, 1, 3), l => Serialized(l, "m_interactionPrompt", "InWorldActions/LIGHT_SWITCH"));
		Step();
		for (int i = 0; i <= args.Count(a => a == "toggle"); i++)
		{
			if (i > 0)
				Interact(light, PCBSInput.m_action);
			Say("lights " + (GameController.Get().IsLightsOn ? "on" : "off") + ": " + string.Join(", ", cameras.Select(c => c.name + " " + c.GetComponent<PostProcessingBehaviour>().profile.name)));
		}
	}

	// A camera (woken again) whose post-processing profile follows the workshop lights.
	public static void LightsCamera(GameObject cam, PostProcessingProfile on, PostProcessingProfile off)
	{
		cam.SetActive(false);
		Add<PostProcessingBehaviour>(cam);
		Add<PCBS.CheckWorkshopLights>(cam, l =>
		{
			l.m_fxProfileLightsOn = on;
			l.m_fxProfileLightsOff = off;
		});
		Activate(cam);
	}

	// cupboard carry|empty|holding: what the player holds decides the prompt; pressing it.
	static void Cupboard(string[] args)
	{
		WorkshopScene(GameMode.CAREER);
		SoundPlayer.Get().m_cupboardOpenSounds = new[] { Clip("cupboard open") };
		WorkshopController workshop = WorkshopController.Get();
		workshop.m_storedCases.Add(Add<Case>(Inactive("Stored PC")));
		if (args[0] == "carry")
			workshop.m_carriedCase = Add<Case>(new GameObject("Carried PC"));
		else if (args[0] == "holding")
			workshop.m_carriedObject = Inactive("Mug");
		Interact(Interactable<Cupboard>("Cupboard", new Vector3(0, 1, 3), null), PCBSInput.m_action);
		Say(State() + "; stored: " + string.Join(", ", workshop.m_storedCases.Select(c => c.name)) + "; hands free: " + workshop.AreHandsFree());
		StorageUI ui = WorkshopUI.m_storageUI;
		Say("storage UI " + (ui.gameObject.activeSelf ? "shown: " + ui.m_list.text : "hidden") + "; sounds: " + Sounds());
	}

	// delivery PARTID... [near]: deliveries (as a save loaded them) show the box; collecting them.
	// near: the IT-support story, the player first within the box's range.
	static void Delivery(string[] args)
	{
		bool near = args.Contains("near");
		WorkshopScene(near ? GameMode.DLC_ITSUPPORT : GameMode.CAREER);
		Woken<CareerStatus>("Career", c => c.m_deliveries.AddRange(args.Where(a => a != "near").Select(id => new PartInstance(id))));
		Transform player = Camera.main.transform;
		player.position = new Vector3(0, 1, near ? 2 : -10);
		DeliveryBox box = Interactable<DeliveryBox>("Delivery box", new Vector3(0, 1, 3), b =>
		{
			Add<MeshRenderer>(b.gameObject);
			b.GetComponent<Collider>().enabled = false;
			Serialized(b, "m_dlc2CheckNoPlayerRange", 2f);
		});
		Action print = () => Say(box.GetComponent<Renderer>().enabled ? "box: shown, highlighted " + box.GetComponent<cakeslice.CustomOutline>().enabled : "box: hidden");
		for (int i = near ? 0 : 1; i < 2; i++, player.position = new Vector3(0, 1, -10))
		{
			Step();
			print();
		}
		Interact(box, PCBSInput.m_action);
		CareerStatus career = CareerStatus.Get();
		Manifest manifest = WorkshopUI.m_manifest;
		Say(State() + "; manifest " + (manifest.gameObject.activeSelf ? "shown: " : "hidden: ") + manifest.m_list.text.Replace("\n", ", "));
		Say("inventory: " + string.Join(", ", career.GetInventory().Select(p => p.GetPartId())) + "; COLLECT_DELIVERY tutorial wanted: " + career.WantsTutorial(GameTutorial.COLLECT_DELIVERY));
		print();
	}
}
