/*
 * Host jobs of the workshop world and HUD (hud, lights, cupboard, delivery), and the in-world
 * scene helpers every in-world job uses: WorkshopScene builds the workshop as a scene load does,
 * Interact does what a player does (look at a thing, read its prompts, press an input).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.PostProcessing;
using UnityEngine.UI;

static partial class Program
{
    // The game controller (walking state), a main camera that is also the player, the HUD with its
    // four prompt slots (in the DLC prompt row under a DLC story), crosshair, back button, icon maker, message box and menus, the workshop
    // controller and the workshop UI (storage and manifest panels): built inactive, then woken
    // together, the game controller first.
    public static GameController WorkshopScene(GameMode mode)
    {
        GameObject root = Inactive("Workshop");
        GameController ctrl = Add<GameController>(root, c => c.m_gameMode = mode);
        GameObject cam = Child("Main Camera", root.transform);
        cam.tag = "MainCamera";
        Add<Camera>(cam);
        Add<WorkshopController>(root, w => w.PlayerController = cam.transform);

        GameObject hud = Child("CommonUI", root.transform);
        Image crosshair = Add<Image>(UI("Crosshair", hud.transform));
        Button back = Add<Button>(UI("Back", hud.transform));
        back.gameObject.SetActive(false);
        // Under a DLC story the prompt slots sit in the DLC root's row.
        bool dlc = mode == GameMode.DLC_ESPORTS || mode == GameMode.DLC_ITSUPPORT;
        GameObject dlcRoot = UI("DLC prompts", hud.transform);
        dlcRoot.rectTransform().anchoredPosition = new Vector2(0, -400);
        Add<HorizontalLayoutGroup>(dlcRoot, g => g.spacing = 20);
        for (int i = 0; i < 4; i++)
        {
            GameObject slot = UI("Prompt " + (i + 1), dlc ? dlcRoot.transform : hud.transform);
            slot.rectTransform().anchoredPosition = new Vector2(0, dlc ? 0 : -400);
            Add<WorldInteractionInfo>(slot, w => w.m_label = Add<Text>(UI("Label", slot.transform)));
        }
        Image dlcBackground = Add<Image>(UI("DLC prompt background", hud.transform));
        Add<InputIcon>(UI("Input icons", hud.transform));
        GameObject box = UI("Message box", hud.transform);
        Add<MessageBox>(box, m =>
        {
            m.m_title = Add<Text>(UI("Title", box.transform));
            m.m_body = Add<Text>(UI("Body", box.transform));
            m.m_yes = Add<Button>(UI("Yes", box.transform));
            m.m_no = Add<Button>(UI("No", box.transform));
        });
        box.SetActive(false);
        Add<InGameMenu>(UI("In-game menu", hud.transform)).gameObject.SetActive(false);
        Add<CommonUI>(hud, c =>
        {
            c.crosshairTexture = crosshair;
            c._backButton = back;
            c._dlcActionRoot = dlcRoot.transform;
            c._dlcActionBackground = dlcBackground;
            c.alternativeWorldInteractionPosY = -200;
        });

        GameObject workshopUI = Child("WorkshopUI", root.transform);
        Add<WorkshopUI>(workshopUI);
        GameObject storage = UI("Storage", workshopUI.transform);
        Add<StorageUI>(storage, s => s.m_list = Add<Text>(UI("List", storage.transform)));
        storage.SetActive(false);
        GameObject manifest = UI("Manifest", workshopUI.transform);
        Add<Manifest>(manifest, m => m.m_list = Add<Text>(UI("List", manifest.transform)));
        manifest.SetActive(false);

        Activate(root);
        return ctrl;
    }

    static GameObject Child(string name, Transform parent)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        return go;
    }

    // A UI object (RectTransform) under a parent.
    static GameObject UI(string name, Transform parent)
    {
        GameObject go = Child(name, parent);
        go.AddComponent<RectTransform>();
        return go;
    }

    // The player steps in front of the target's collider and looks at it; the walking state shows
    // its prompts, which are printed; then the input (if any) is pressed.
    public static void Interact(MonoInteractable target, InputBase input)
    {
        Transform cam = Camera.main.transform;
        cam.position = target.GetComponentInChildren<Collider>().bounds.center - cam.forward * 1.5f;
        Step();
        string[] prompts = Prompts();
        Say("looking at " + target.name + ": " + (prompts.Length > 0 ? string.Join(" | ", prompts) : "no prompt"));
        if (input != null)
        {
            Say("press " + input.m_key);
            Press(input);
        }
    }

    // The prompts the HUD shows: "[KEY] text".
    public static string[] Prompts()
    {
        return CommonUI.actions.Where(a => a.gameObject.activeSelf).Select(a =>
        {
            Text[] texts = a.GetComponentsInChildren<Text>();
            string icon = texts.Where(t => t != a.m_label).Select(t => "[" + t.text + "] ").FirstOrDefault();
            return icon + a.m_label.text;
        }).ToArray();
    }

    static void State()
    {
        Say("state: " + GameController.Get().GetCurrentGameState());
    }

    // hud [WIDTH...] [joystick]: prompts of the given widths laid out, crosshair, back icon.
    static void Hud(string[] args)
    {
        PCBSInput.m_inputMode = args.Contains("joystick") ? PCBSInput.Mode.JOYSTICK : PCBSInput.Mode.KEYBOARD;
        WorkshopScene(GameMode.FREEBUILD);
        Step();
        float[] widths = args.Where(a => a != "joystick").Select(float.Parse).ToArray();
        WorldInteraction.Control[] controls = { WorldInteraction.Control.DEFAULT, WorldInteraction.Control.ALTERNATIVE, WorldInteraction.Control.POWER, WorldInteraction.Control.NONE };
        var interactions = new List<WorldInteraction>();
        for (int i = 0; i < widths.Length; i++)
        {
            CommonUI.actions[i].gameObject.rectTransform().sizeDelta = new Vector2(widths[i], 40);
            interactions.Add(new WorldInteraction("Prompt " + (i + 1), controls[i % controls.Length], null));
        }
        CommonUI.ShowWorldInteractionInfo(interactions);
        for (int i = 0; i < CommonUI.actions.Length; i++)
        {
            WorldInteractionInfo slot = CommonUI.actions[i];
            Vector2 pos = slot.gameObject.rectTransform().anchoredPosition;
            Say(slot.gameObject.activeSelf ? string.Format("slot {0}: {1} x {2} y {3}", i + 1, Prompts()[i], pos.x, pos.y) : string.Format("slot {0}: cleared", i + 1));
        }
        CommonUI.MoveWorldInteractionPrompts(true);
        Say("prompts moved down: y " + CommonUI.actions[0].gameObject.rectTransform().anchoredPosition.y);
        CommonUI.MoveWorldInteractionPrompts(false);
        Say("prompts moved back: y " + CommonUI.actions[0].gameObject.rectTransform().anchoredPosition.y);
        Crosshair();
        GameController.Get().SetCurrentState(new UIState(CommonUI.inGameMenu.gameObject));
        Say("in-game menu open");
        Crosshair();
        Press(PCBSInput.m_exit);
        Say("in-game menu left");
        Crosshair();
        Transform back = CommonUI.backButton.transform;
        Say(back.childCount > 0 ? string.Format("back icon: {0} at x {1}", back.GetChild(0).GetComponent<Text>().text, back.GetChild(0).position.x) : "back icon: none");
    }

    static void Crosshair()
    {
        Image crosshair = CommonUI.s_instance.crosshairTexture;
        Say(string.Format("crosshair: {0} at ({1}, {2})", crosshair.enabled ? "on" : "off", crosshair.transform.position.x, crosshair.transform.position.y));
    }

    // lights [toggle...]: the light switch clicked; the lights and each camera's profile.
    static void Lights(string[] args)
    {
        WorkshopScene(GameMode.FREEBUILD);
        var on = new PostProcessingProfile { name = "Lights on" };
        var off = new PostProcessingProfile { name = "Lights off" };
        var cameras = new List<PostProcessingBehaviour>();
        GameObject monitor = Inactive("Monitor camera");
        Add<Camera>(monitor);
        foreach (GameObject cam in new[] { Camera.main.gameObject, monitor })
        {
            cam.SetActive(false);
            cameras.Add(Add<PostProcessingBehaviour>(cam));
            Add<PCBS.CheckWorkshopLights>(cam, l => { l.m_fxProfileLightsOn = on; l.m_fxProfileLightsOff = off; });
            Activate(cam);
        }
        LightSwitch lightSwitch = Interactable<LightSwitch>("Light switch", new Vector3(0, 1, 3), l => Serialized(l, "m_interactionPrompt", "InWorldActions/LIGHT_SWITCH"));
        Step();
        Action print = () => Say("lights " + (GameController.Get().IsLightsOn ? "on" : "off") + ": " + string.Join(", ", cameras.Select(c => c.name + " " + c.profile.name)));
        print();
        foreach (string arg in args.Where(a => a == "toggle"))
        {
            Interact(lightSwitch, PCBSInput.m_action);
            print();
        }
    }

    // cupboard carry|empty|holding: what the player holds decides the prompt; pressing it.
    static void Cupboard(string[] args)
    {
        WorkshopScene(GameMode.CAREER);
        GameObject sounds = Inactive("Sounds");
        Add<SoundPlayer>(sounds, s => s.m_cupboardOpenSounds = new[] { new AudioClip { name = "cupboard open" } });
        Activate(sounds);
        WorkshopController workshop = WorkshopController.Get();
        workshop.m_storedCases.Add(Add<Case>(Inactive("Stored PC")));
        string hands = args.FirstOrDefault() ?? "empty";
        if (hands == "carry")
            workshop.m_carriedCase = Add<Case>(new GameObject("Carried PC"));
        else if (hands == "holding")
            workshop.m_carriedObject = Inactive("Mug");
        Cupboard cupboard = Interactable<Cupboard>("Cupboard", new Vector3(0, 1, 3), null);
        Interact(cupboard, PCBSInput.m_action);
        State();
        Say("stored: " + string.Join(", ", workshop.m_storedCases.Select(c => c.name)));
        Say("hands free: " + (workshop.AreHandsFree() ? "yes" : "no"));
        Say("storage UI: " + (WorkshopUI.m_storageUI.gameObject.activeSelf ? "shown, lists " + WorkshopUI.m_storageUI.m_list.text.Replace("\n", ", ") : "hidden"));
        Say("sounds: " + string.Join(", ", SoundPlayer.Get().m_sounds.Values.Where(s => s.isPlaying).Select(s => s.clip.name)));
    }

    // delivery PARTID... [near]: parts waiting (as a save loaded them) show the box; collecting.
    // With near, the IT-support story with the player first standing within the box's range.
    static void Delivery(string[] args)
    {
        bool near = args.Contains("near");
        WorkshopScene(near ? GameMode.DLC_ITSUPPORT : GameMode.CAREER);
        Say("mode: " + GameController.Get().m_gameMode);
        GameObject career = Inactive("Career");
        Add<CareerStatus>(career, c => c.m_deliveries.AddRange(args.Where(a => a != "near").Select(id => new PartInstance(id))));
        Activate(career);
        Camera.main.transform.position = new Vector3(0, 1, near ? 2 : -10);
        DeliveryBox box = Interactable<DeliveryBox>("Delivery box", new Vector3(0, 1, 3), b =>
        {
            Add<MeshRenderer>(b.gameObject);
            b.GetComponent<Collider>().enabled = false;
            Serialized(b, "m_dlc2CheckNoPlayerRange", 2f);
        });
        Step();
        Action print = () =>
        {
            cakeslice.CustomOutline outline = box.GetComponent<cakeslice.CustomOutline>();
            bool shown = box.GetComponent<Collider>().enabled && box.GetComponent<Renderer>().enabled;
            Say(shown ? "box: shown, highlighted " + (outline && outline.enabled ? "yes" : "no") : "box: hidden");
        };
        print();
        if (near)
        {
            Say("player walks away");
            Camera.main.transform.position = new Vector3(0, 1, -10);
            Step();
            print();
        }
        Interact(box, PCBSInput.m_action);
        State();
        Say("manifest: " + (WorkshopUI.m_manifest.gameObject.activeSelf ? "shown, " : "hidden, ") + WorkshopUI.m_manifest.m_list.text.Replace("\n", ", "));
        Say("inventory: " + string.Join(", ", CareerStatus.Get().GetInventory().Select(p => p.GetPartId())));
        Say("tutorial COLLECT_DELIVERY wanted: " + (CareerStatus.Get().WantsTutorial(GameTutorial.COLLECT_DELIVERY) ? "yes" : "no"));
        print();
    }
}
