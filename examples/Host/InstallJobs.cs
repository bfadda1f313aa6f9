/*
 * Host jobs of installing and removing a part (install, uninstall): a case on a bench with a slot
 * for the part, the part's prefab (screws, standoffs, bridge, connectors by its type), the part in
 * the career inventory; then the player's input frame by frame, printing each step as it begins
 * and the end state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

static partial class Program
{
    static readonly string[] s_upgradeIds = { "AutoBuild", "AutoStandOffs", "ScrewUpgrade", "InstallSpeedUpgrade", "InternalAutoConnect", "AutoConnect" };

    // install PARTID [auto] [cancel] [UPGRADE...]: auto is AutoBuild and AutoStandOffs; cancel
    // presses back once the part has slid in.
    public static void Install(string[] args)
    {
        Slot slot = InstallScene(args[0], Upgrades(args));
        PartInstance part = CareerStatus.Get().GetInventory().First();
        Say("inventory: " + Inventory());
        RunInstallState(new InstallingPartState(slot.GetComponentInParent<Case>(), Camera.main, part, slot), args.Contains("cancel"));
        PrintInstallEnd(slot);
    }

    // uninstall PARTID [UPGRADE...]: the part is in its slot, screwed, and is taken out.
    public static void Uninstall(string[] args)
    {
        Slot slot = InstallScene(args[0], Upgrades(args));
        CareerStatus.Get().RemoveItemFromInventory(CareerStatus.Get().GetInventory().First());
        ComponentPC component = slot.InstantiatePart(new PartInstance(args[0]), false);
        component.GetPartInstance().SetFilth(0.5f);
        RunInstallState(InstallingPartState.UninstallState(slot.GetComponentInParent<Case>(), Camera.main, component), false);
        PrintInstallEnd(slot);
    }

    static List<string> Upgrades(string[] args)
    {
        var upgrades = args.Where(a => s_upgradeIds.Contains(a)).ToList();
        if (args.Contains("auto"))
        {
            upgrades.AddRange(new[] { "AutoBuild", "AutoStandOffs" });
        }
        return upgrades;
    }

    // The workshop for one part: the game controller, the career (the part in its inventory, the
    // upgrades), the camera 1 unit in front of the case, a bench whose mains connector reaches the
    // case, the case with a power supply's cable starts, a motherboard whose CPU has paste on and a
    // slot for the part (a PCI slot on the board for a card); for an orientable part, a part in the
    // next slot that it hits unless turned.
    public static Slot InstallScene(string partId, List<string> upgrades)
    {
        GameObject root = Inactive("Workshop");
        Add<GameController>(root, c => c.m_gameMode = GameMode.CAREER);
        Add<CareerStatus>(root, c => { c.m_upgrades = upgrades; c.m_inventory.Add(new PartInstance(partId)); });
        GameObject cam = Inactive("Main Camera", root.transform);
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0, 0, -1);
        Add<Camera>(cam);
        Activate(cam);
        CommonUI.RotationIndicator = new GameObject("Rotation indicator");
        CommonUI.RotationIndicator.SetActive(false);
        Add<SoundPlayer>(root, s =>
        {
            s.m_caseAttachMetalSounds = new[] { new AudioClip { name = "attach (metal)" } };
            s.m_caseRemoveMetalSounds = new[] { new AudioClip { name = "remove (metal)" } };
        });

        GameObject bench = Inactive("Bench", root.transform);
        Activate(bench);
        Add<WorkStation>(bench, w => w.m_connectors = new[] { Connector(bench.transform, "201", PowerConnector.Type.START) });
        GameObject caseGo = Inactive("Case", bench.transform);
        Activate(caseGo);
        Add<Case>(caseGo);
        Connector(caseGo.transform, "207", PowerConnector.Type.END);
        foreach (string id in new[] { "115", "116", "117", "119", "122" })
        {
            Connector(caseGo.transform, id, PowerConnector.Type.START);
        }
        GameObject board = Inactive("Board", caseGo.transform);
        Activate(board);
        Motherboard mb = Add<Motherboard>(board);
        Add<CPU>(Inactive("CPU", board.transform), c => c.m_thermalPasteApplied = true).gameObject.SetActive(true);

        PartDesc desc = PartsDatabase.GetDesc(partId, null);
        Resources.Register(desc.m_assetPath, PartPrefab(desc));
        Slot slot = NewSlot(desc.m_type == PartDesc.Type.GPU ? board.transform : caseGo.transform, Vector3.zero);
        slot.m_slotType = desc.m_type == PartDesc.Type.GPU ? Slot.SlotType.PCI : desc.m_type == PartDesc.Type.CASE_FAN || desc.m_type == PartDesc.Type.RADIATOR ? Slot.SlotType.CASE_COOLER : Slot.SlotType.NORMAL;
        if (slot.m_slotType == Slot.SlotType.PCI)
        {
            mb.gpuSlots.Add(slot);
        }
        if (desc.GetOrientable() != PartDesc.OrientationOption.FIXED)
        {
            Slot next = NewSlot(caseGo.transform, new Vector3(.3f, 0, 0));
            Add<BoxCollider>(Add<ComponentPC>(Inactive("Fitted part", next.transform)).gameObject, b => b.size = new Vector3(.2f, .2f, .2f)).gameObject.SetActive(true);
            next.RefreshComponent();
        }
        Activate(root);
        Step();
        return slot;
    }

    static Slot NewSlot(Transform parent, Vector3 position)
    {
        GameObject go = Inactive("Slot", parent);
        go.transform.localPosition = position;
        Activate(go);
        return Add<Slot>(go);
    }

    static PowerConnector Connector(Transform parent, string id, PowerConnector.Type type)
    {
        GameObject go = Inactive("Connector " + id, parent);
        Activate(go);
        return Add<PowerConnector>(go, c => { c.id = id; c.m_type = type; });
    }

    // A part: a metal box whose collider leans to its right, two screws on its front, standoffs
    // behind a motherboard, a bridge on a card and the power input of its type.
    public static GameObject PartPrefab(PartDesc desc)
    {
        GameObject go = Inactive(desc.m_id);
        Add<ComponentPC>(go, c => { c.m_isMadeOfMetal = true; c.m_uiName = desc.m_id; });
        Add<BoxCollider>(go, b => { b.center = new Vector3(.1f, 0, 0); b.size = new Vector3(.3f, .2f, .1f); });
        Add<MeshRenderer>(go);
        for (int i = 0; i < 2; i++)
        {
            Add<Screw>(Inactive("Screw " + (i + 1), go.transform)).transform.localPosition = new Vector3(i * .2f - .1f, .08f, -.06f);
            if (desc.m_type == PartDesc.Type.MOTHERBOARD)
            {
                Add<Screw>(Inactive("Standoff " + (i + 1), go.transform), s => s.m_isStandOff = true).transform.localPosition = new Vector3(i * .2f - .1f, -.08f, .06f);
            }
        }
        if (desc.m_type == PartDesc.Type.GPU)
        {
            Add<MGPUBridge>(Inactive("Bridge", go.transform)).transform.localPosition = new Vector3(0, .1f, .03f);
        }
        var power = new Dictionary<PartDesc.Type, string> { { PartDesc.Type.MOTHERBOARD, "218" }, { PartDesc.Type.GPU, "219" }, { PartDesc.Type.SSD, "204" }, { PartDesc.Type.HDD, "204" }, { PartDesc.Type.CASE_FAN, "208" } };
        if (power.ContainsKey(desc.m_type))
        {
            Connector(go.transform, power[desc.m_type], PowerConnector.Type.END);
        }
        foreach (Transform child in go.GetComponentsInChildren<Transform>(true))
        {
            child.gameObject.SetActive(true);
        }
        return go;
    }

    // Steps the state from its start to its end (at most a minute), as the player: the action held
    // with the cursor over the first screw to turn, a blocked part dragged round then clicked, a
    // fitting one clicked; with cancel, back is pressed once the part has slid in.
    public static void RunInstallState(InstallingPartState state, bool cancel)
    {
        GameController ctrl = GameController.Get();
        ctrl.SetCurrentState(state);
        string last = null;
        for (int frame = 0; frame < 3600 && ctrl.GetCurrentStateForOneSpecificInstanceWhereINeedItDontUseThisGenerically() == state; frame++)
        {
            List<Screw> pending;
            string step = InstallStep(state, out pending);
            if (step != last)
            {
                Say(step);
                if (cancel && last != null && last.StartsWith("slide in"))
                {
                    Say("back pressed");
                    Press(PCBSInput.m_exit);
                    cancel = false;
                }
                last = step;
            }
            if (step.StartsWith("turn"))
            {
                Hold(PCBSInput.m_action, false);
                OrientByHand(state);
                continue;
            }
            Hold(PCBSInput.m_action, pending != null && pending.Count > 0);
            if (pending != null && pending.Count > 0)
            {
                Input.mousePosition = ScreenPoint(pending[0].transform.position);
            }
            Step();
        }
        Hold(PCBSInput.m_action, false);
        Say("state: " + ctrl.GetCurrentGameState());
    }

    static void OrientByHand(InstallingPartState state)
    {
        ComponentPC part = Field<ComponentPC>(state, "m_component");
        cakeslice.CustomOutline outline = part.GetComponent<cakeslice.CustomOutline>();
        if (outline && outline.enabled)
        {
            Say("blocked: drag to turn");
            Hold(PCBSInput.m_action, true);
            for (int i = 0; i < 7; i++)
            {
                Step();
                Input.mousePosition += new Vector3(60, 0, 0);
            }
            Hold(PCBSInput.m_action, false);
            Step(20);
            Say("turned " + Field<float>(state, "m_degrees") + " degrees: " + (outline.enabled ? "blocked" : "fits"));
        }
        Say("click");
        Press(PCBSInput.m_action);
    }

    // The step the state runs now, read from the step function it holds, and the screws that step
    // still has to turn.
    static string InstallStep(InstallingPartState state, out List<Screw> pending)
    {
        Action fn = Field<Action>(state, "m_updateFn");
        bool installing = Field<float>(state, "m_dir") > 0;
        pending = null;
        if (fn.Method.Name.Contains("DoScrewsStep") || fn.Method.Name.StartsWith("<"))
        {
            FieldInfo from = fn.Target.GetType().GetField("from");
            pending = from != null ? (List<Screw>)from.GetValue(fn.Target) : Field<List<Screw>>(state, "m_screws");
            string what = pending == Field<List<Screw>>(state, "m_standOffs") ? "standoffs" : "screws";
            return (installing ? "screw " : "unscrew ") + what + ": " + pending.Count;
        }
        switch (fn.Method.Name)
        {
            case "OrientComponentStep": return "turn the part, click to accept";
            case "AnimateComponentStep": return "slide in";
            case "AnimateOutComponentStep": return "slide out";
            case "AnimatePumpStep": return installing ? "pump lowers" : "pump rises";
            default: return installing ? "bridge slides in" : "bridge slides out";
        }
    }

    static void PrintInstallEnd(Slot slot)
    {
        Case caseC = slot.GetComponentInParent<Case>();
        ComponentPC c = slot.GetComponent();
        Say("part: " + (!c ? "removed" : (c.m_isPlaceholder ? "placeholder" : "installed") + (Vector3.Distance(c.transform.position, slot.GetHomePos()) < .001f ? " at home" : " away") + (c.m_powered ? ", powered" : ", off")));
        Say("sounds: " + string.Join(", ", SoundPlayer.Get().m_sounds.Values.Select(s => s.clip.name)));
        Say("inventory: " + Inventory());
        Say("checklist: " + string.Join(", ", HBPCCheckList.s_done));
        Say("plugged: " + string.Join(", ", caseC.GetComponentInParent<WorkStation>().GetComponentsInChildren<PowerConnector>().Where(x => x.hasEndConnector).Select(x => x.id)));
        Say("CPU paste: " + (caseC.GetMotherboard().GetComponentInChildren<CPU>().m_thermalPasteApplied ? "on" : "off"));
        MGPUBridge bridge = caseC.GetComponentInChildren<MGPUBridge>();
        if (bridge)
        {
            Say("bridge on: " + bridge.transform.parent.name);
        }
    }

    static string Inventory()
    {
        var items = CareerStatus.Get().GetInventory().Select(p => p.GetPartId() + " (filth " + p.GetFilth() + ")");
        return items.Any() ? string.Join(", ", items) : "empty";
    }

    // The pixel the camera (looking along +z) sees a point at: a ray through a pixel leans in
    // proportion to the pixel's distance from the centre of the screen.
    static Vector3 ScreenPoint(Vector3 p)
    {
        Camera cam = Camera.main;
        Vector3 centre = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
        Vector3 rx = cam.ScreenPointToRay(centre + Vector3.right).direction, ry = cam.ScreenPointToRay(centre + Vector3.up).direction;
        Vector3 d = p - cam.transform.position;
        return new Vector3(centre.x + d.x / d.z / (rx.x / rx.z), centre.y + d.y / d.z / (ry.y / ry.z), 0);
    }

    static T Field<T>(object o, string name)
    {
        return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
    }
}
