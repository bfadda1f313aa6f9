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
    // install PARTID [auto] [cancel] [UPGRADE...]: auto is AutoBuild and AutoStandOffs.
    public static void Install(string[] args)
    {
        Slot slot = InstallScene(args[0], args.Skip(1).SelectMany(a => a == "auto" ? new[] { "AutoBuild", "AutoStandOffs" } : new[] { a }).ToList());
        Say("inventory: " + Inventory());
        RunInstallState(new InstallingPartState(slot.GetComponentInParent<Case>(), Camera.main, CareerStatus.Get().GetInventory().First(), slot), args.Contains("cancel"));
        PrintInstallEnd(slot);
    }

    // uninstall PARTID: the part, screwed in its slot and a little dirty, is taken out.
    public static void Uninstall(string[] args)
    {
        Slot slot = InstallScene(args[0], new List<string>());
        CareerStatus.Get().m_inventory.Clear();
        ComponentPC component = slot.InstantiatePart(new PartInstance(args[0]), false);
        component.GetPartInstance().SetFilth(0.5f);
        RunInstallState(InstallingPartState.UninstallState(slot.GetComponentInParent<Case>(), Camera.main, component), false);
        PrintInstallEnd(slot);
    }

    // The career (the part in its inventory, the upgrades), a camera in front of a case on a bench,
    // cable ends in both, a board whose CPU has paste on and a slot for the part (on the board for
    // a card); for an orientable part, a part in the next slot that it hits unless turned.
    public static Slot InstallScene(string partId, List<string> upgrades)
    {
        HBPCCheckList.s_done.Clear();
        GameObject root = Inactive("Workshop");
        Add<GameController>(root, c => c.m_gameMode = GameMode.CAREER);
        Add<CareerStatus>(root, c => { c.m_upgrades = upgrades; c.m_inventory.Add(new PartInstance(partId)); });
        GameObject cam = Child("Main Camera", root.transform, position: new Vector3(0, 0, -1));
        cam.tag = "MainCamera";
        Add<Camera>(cam);
        CommonUI.RotationIndicator = Inactive("Rotation indicator");
        Add<SoundPlayer>(root, s =>
        {
            s.m_caseAttachMetalSounds = new[] { Clip("attach (metal)") };
            s.m_caseRemoveMetalSounds = new[] { Clip("remove (metal)") };
        });
        GameObject bench = Child("Bench", root.transform);
        Add<WorkStation>(bench, w => w.m_connectors = new[] { Connector(bench.transform, "201", PowerConnector.Type.START) });
        GameObject caseGo = Child("Case", bench.transform);
        Add<Case>(caseGo);
        Connector(caseGo.transform, "207", PowerConnector.Type.END);
        Connector(caseGo.transform, "115", PowerConnector.Type.START);
        GameObject board = Child("Board", caseGo.transform);
        Motherboard mb = Add<Motherboard>(board);
        Add<CPU>(Child("CPU", board.transform), c => c.m_thermalPasteApplied = true);

        PartDesc desc = PartsDatabase.GetDesc(partId, null);
        Resources.Register(desc.m_assetPath, PartPrefab(desc));
        Slot slot = NewSlot(desc.m_type == PartDesc.Type.GPU ? board.transform : caseGo.transform, Vector3.zero);
        slot.m_slotType = desc.m_type == PartDesc.Type.GPU ? Slot.SlotType.PCI : desc.m_type == PartDesc.Type.CASE_FAN ? Slot.SlotType.CASE_COOLER : Slot.SlotType.NORMAL;
        if (slot.m_slotType == Slot.SlotType.PCI)
        {
            mb.gpuSlots.Add(slot);
        }
        if (desc.GetOrientable() != PartDesc.OrientationOption.FIXED)
        {
            Slot next = NewSlot(caseGo.transform, new Vector3(.3f, 0, 0));
            Add<BoxCollider>(Add<ComponentPC>(Child("Fitted part", next.transform)).gameObject, b => b.size = new Vector3(.2f, .2f, .2f));
            next.RefreshComponent();
        }
        Activate(root);
        Step();
        return slot;
    }

    static Slot NewSlot(Transform parent, Vector3 position)
    {
        return Add<Slot>(Child("Slot", parent, position: position));
    }

    static PowerConnector Connector(Transform parent, string id, PowerConnector.Type type)
    {
        return Add<PowerConnector>(Child("Connector " + id, parent), c => { c.id = id; c.m_type = type; });
    }

    // A metal box whose collider leans right, two screws on its front; a board has standoffs
    // behind and a power input, a card a bridge.
    public static GameObject PartPrefab(PartDesc desc)
    {
        GameObject go = new GameObject(desc.m_id);
        Add<ComponentPC>(go, c => { c.m_isMadeOfMetal = true; c.m_uiName = desc.m_id; });
        Add<BoxCollider>(go, b => { b.center = new Vector3(.1f, 0, 0); b.size = new Vector3(.3f, .2f, .1f); });
        Add<MeshRenderer>(go);
        bool board = desc.m_type == PartDesc.Type.MOTHERBOARD;
        for (int i = 0; i < 2; i++)
        {
            Add<Screw>(Child("Screw " + (i + 1), go.transform, position: new Vector3(i * .2f - .1f, .08f, -.06f)));
            if (board)
            {
                Add<Screw>(Child("Standoff " + (i + 1), go.transform, position: new Vector3(i * .2f - .1f, -.08f, .06f)), s => s.m_isStandOff = true);
            }
        }
        if (desc.m_type == PartDesc.Type.GPU)
        {
            Add<MGPUBridge>(Child("Bridge", go.transform, position: new Vector3(0, .1f, .03f)));
        }
        if (board)
        {
            Connector(go.transform, "218", PowerConnector.Type.END);
        }
        return go;
    }

    // Plays the state to its end (at most a minute): the action held over the next screw, a blocked
    // part dragged round, then clicked; with cancel, back once the first screw (or standoff) is in.
    public static void RunInstallState(InstallingPartState state, bool cancel)
    {
        GameController ctrl = GameController.Get();
        if (ctrl.GetCurrentStateForOneSpecificInstanceWhereINeedItDontUseThisGenerically() != state)
        {
            ctrl.SetCurrentState(state);
        }
        string last = null;
        int start = Time.frameCount;
        while (Time.frameCount - start < 3600 && ctrl.GetCurrentStateForOneSpecificInstanceWhereINeedItDontUseThisGenerically() == state)
        {
            List<Screw> pending;
            string step = InstallStep(state, out pending);
            if (step != last)
            {
                Say("frame " + (Time.frameCount - start) + ": " + step);
                if (cancel && last != null && step.StartsWith("screw ") && last.Split(':')[0] == step.Split(':')[0])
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
            Input.mousePosition = pending != null && pending.Count > 0 ? ScreenPoint(pending[0].transform.position) : Vector3.zero;
            Step();
        }
        Hold(PCBSInput.m_action, false);
        Say("state: " + ctrl.GetCurrentGameState());
    }

    static void OrientByHand(InstallingPartState state)
    {
        ComponentPC part = (ComponentPC)Serialized(state, "m_component");
        cakeslice.CustomOutline outline = part.GetComponent<cakeslice.CustomOutline>();
        if (outline && outline.enabled)
        {
            Say("blocked: drag to turn");
            Hold(PCBSInput.m_action, true);
            for (int i = 0; i < 6; i++)
            {
                Step();
                Input.mousePosition += new Vector3(50, 0, 0);
            }
            Hold(PCBSInput.m_action, false);
            Step(20);
            Say("turned " + (float)Serialized(state, "m_degrees") + " degrees: " + (outline.enabled ? "blocked" : "fits"));
        }
        Say("click");
        Press(PCBSInput.m_action);
    }

    // The step the state runs (from its step function) and the screws that step has left.
    static string InstallStep(InstallingPartState state, out List<Screw> pending)
    {
        Action fn = (Action)Serialized(state, "m_updateFn");
        bool installing = (float)Serialized(state, "m_dir") > 0;
        pending = null;
        if (fn.Method.Name.Contains("DoScrewsStep") || fn.Method.Name.StartsWith("<"))
        {
            FieldInfo from = fn.Target.GetType().GetField("from");
            pending = from != null ? (List<Screw>)from.GetValue(fn.Target) : (List<Screw>)Serialized(state, "m_screws");
            string what = pending == (List<Screw>)Serialized(state, "m_standOffs") ? "standoffs" : "screws";
            return (installing ? "screw " : "unscrew ") + what + ": " + pending.Count + (((ComponentPC)Serialized(state, "m_component")).gameObject.activeSelf ? "" : " (part hidden)");
        }
        switch (fn.Method.Name)
        {
            case "OrientComponentStep": return "turn the part, click to accept";
            case "AnimateComponentStep": return "slide in";
            case "AnimateOutComponentStep": return "slide out";
            case "AnimatePumpStep": return installing ? "pump lowers" : "pump rises";
            default: return (MGPUBridge)Serialized(state, "m_mGPUBridge") ? (installing ? "bridge slides in" : "bridge slides out") : installing ? "finish" : "begin";
        }
    }

    static void PrintInstallEnd(Slot slot)
    {
        Case caseC = slot.GetComponentInParent<Case>();
        ComponentPC c = slot.GetComponent();
        Say("part: " + (!c ? "removed" : (c.m_isPlaceholder ? "placeholder" : "installed") + (Vector3.Distance(c.transform.position, slot.GetHomePos()) < .001f ? " at home" : " away") + (c.m_powered ? ", powered" : ", off")));
        Say("sounds: " + Sounds());
        Say("inventory: " + Inventory());
        Say("checklist: " + string.Join(", ", HBPCCheckList.s_done));
        Say("plugged: " + string.Join(", ", caseC.GetComponentInParent<WorkStation>().GetComponentsInChildren<PowerConnector>().Where(x => x.hasEndConnector).Select(x => x.id)));
        Say("CPU paste: " + (caseC.GetMotherboard().GetComponentInChildren<CPU>().m_thermalPasteApplied ? "on" : "off"));
    }

    static string Inventory()
    {
        var items = CareerStatus.Get().GetInventory().Select(p => p.GetPartId() + " (filth " + p.GetFilth() + ")");
        return items.Any() ? string.Join(", ", items) : "empty";
    }

    // The pixel where the camera (looking along +z) sees p: a pixel's ray leans in proportion to its
    // distance from the screen's centre.
    public static Vector3 ScreenPoint(Vector3 p)
    {
        Camera cam = Camera.main;
        Vector3 centre = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
        Vector3 rx = cam.ScreenPointToRay(centre + Vector3.right).direction, ry = cam.ScreenPointToRay(centre + Vector3.up).direction;
        Vector3 d = p - cam.transform.position;
        return new Vector3(centre.x + d.x / d.z / (rx.x / rx.z), centre.y + d.y / d.z / (ry.y / ry.z), 0);
    }

}
