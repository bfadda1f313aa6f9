/*
 * Tests of installing and removing a part, each run through the host as a player does it; then the
 * rules they rest on: orientation by drag and fit, the screw modes, pump and bridge, what settles
 * at the end (power, cables, combo chain), cancelling midway, and the inventory bookkeeping.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static HostOutput;

/// <summary>
/// Each test either runs the whole host through Run, which resets the scene and returns everything
/// printed, or builds a scene with Scene and drives one InstallingPartState with Drive. Assertions
/// match substrings of the printed trace, so frame numbers, wording and every newline must match
/// exactly.
/// </summary>
public class InstallTests
{
    /// <summary>
    /// Resetting first keeps slots, inventory and game state from an earlier test out of this one.
    /// The upgrade names go to the host's install scene as given. The returned slot is the target
    /// that Install builds its state for.
    /// </summary>
    static Slot Scene(string partId, params string[] upgrades)
    {
        EngineLoop.Reset();
        return Program.InstallScene(partId, upgrades.ToList());
    }

    // The part's prefab made anew by the host, changed by the test, registered again.
    static GameObject Prefab(string partId, Action<GameObject> change)
    {
        PartDesc desc = PartsDatabase.GetDesc(partId, null);
        // A fresh prefab is built from the part's description. The test's change is applied before
        // registering, so only the changed object is registered.
        GameObject prefab = Program.PartPrefab(desc);
        change(prefab);
        // Tests call this after Scene and before Install. The install that follows picks up the
        // change: the pump and radiator tests depend on children added here.
        Resources.Register(desc.m_assetPath, prefab);
        return prefab;
    }

    static InstallingPartState Install(Slot slot)
    {
        // The part installed is the first inventory entry, so the scene must have put one there.
        // First throws on an empty inventory. The state is only constructed here: tests make it
        // current with SetCurrentState or hand it to Drive.
        return new InstallingPartState(slot.GetComponentInParent<Case>(), Camera.main, CareerStatus.Get().GetInventory().First(), slot);
    }

    static string Drive(InstallingPartState state, bool cancel = false)
    {
        // The state is passed to the host's install loop with the console captured, so the result
        // is the frame-by-frame trace. The cancel flag is passed on unchanged.
        return HostOutput.Capture(() => Program.RunInstallState(state, cancel));
    }

    [Fact]
    public void InstallScrewsStandoffsThenSlidesAndScrewsThePartIn()
    {
        string output = Run("install", "MB_ATX_1");
        // The motherboard's standoffs are screwed first, with the part itself hidden.
        Assert.Contains("inventory: MB_ATX_1 (filth 0)\nframe 0: screw standoffs: 2 (part hidden)\n", output);
        // Timing with no upgrades: the slide starts at frame 122, that is two standoffs of 61
        // frames each. The slide takes 13 frames (122 to 135), and each screw takes 61 more (135,
        // 196, 257).
        Assert.Contains("frame 122: slide in\nframe 135: screw screws: 2\nframe 196: screw screws: 1\nframe 257: finish\nstate: WalkingState\n", output);
        Assert.Contains("part: installed at home, off\nsounds: attach (metal)\ninventory: empty\nchecklist: STAND_OFF, SCREW\n", output);
    }

    [Fact]
    public void UninstallRunsBackwardsAndReturnsThePart()
    {
        string output = Run("uninstall", "GPU_MID");
        // Removal reverses the install order. The bridge comes out first, taking 13 frames. The
        // two screws take 61 frames each (13 to 74 to 135), and the card slides out last.
        Assert.Contains("frame 0: bridge slides out\nframe 13: unscrew screws: 2\nframe 74: unscrew screws: 1\nframe 135: slide out\n", output);
        Assert.Contains("part: removed\nsounds: remove (metal)\ninventory: GPU_MID (filth 0)\n", output);
    }

    // A recorder of what an IInstallingState under the part is told.
    class InstallingProbe : MonoBehaviour, IInstallingState
    {
        /// <summary>
        /// The list is static, so it is shared by every probe and every test. The test that reads
        /// it clears it first.
        /// </summary>
        public static List<bool> s_calls = new List<bool>();

        public void SetInstalling(bool installing)
        {
            s_calls.Add(installing);
        }
    }

    [Fact]
    public void OrientingTurnsByDragSnapsAndAcceptsOnlyWhereThePartFits()
    {
        // The part picked is the first database entry orientable by 180 degrees about Y or Z.
        // First throws if the database has none.
        string id = PartsDatabase.GetParts().First(p => p.GetOrientable() == PartDesc.OrientationOption.Y_180 || p.GetOrientable() == PartDesc.OrientationOption.Z_180).m_id;
        Slot slot = Scene(id);
        Prefab(id, p => Program.Add<InstallingProbe>(Program.Child("Probe", p.transform)));
        InstallingProbe.s_calls.Clear();
        InstallingPartState state = Install(slot);
        GameController.Get().SetCurrentState(state);
        Assert.True(CommonUI.RotationIndicator.activeSelf);
        Assert.Equal(new[] { true }, InstallingProbe.s_calls);
        // Blocked: a click does not accept, a short drag snaps back to 0.
        Program.Press(PCBSInput.m_action);
        // A press is followed by one held frame, an 80-pixel move and a release, then ten frames
        // for the snap. m_degrees, read by reflection, must then be exactly 0 and the indicator
        // still shown.
        Program.Hold(PCBSInput.m_action, true);
        Program.Step();
        Input.mousePosition += new Vector3(80, 0, 0);
        Program.Step();
        Program.Hold(PCBSInput.m_action, false);
        Program.Step(10);
        Assert.True(CommonUI.RotationIndicator.activeSelf);
        Assert.Equal(0f, Program.Serialized(state, "m_degrees"));
        string output = Drive(state);
        // The host's drive is expected to meet the blocked state first, then turn -180 degrees to
        // a fitting angle and click.
        Assert.Contains("blocked: drag to turn\nturned -180 degrees: fits\nclick\n", output);
        Assert.Contains(": slide in\n", output);
        Assert.Equal(slot.GetHomePos(), slot.GetComponent().transform.position);
        Assert.False(CommonUI.RotationIndicator.activeSelf);
        Assert.Equal(new[] { true, false }, InstallingProbe.s_calls);
        // The turn is kept after installing: the collider's centre is expected on the negative x
        // side.
        Assert.True(slot.GetComponent().GetComponent<Collider>().bounds.center.x < 0);

        // Back while orienting puts the part away at once.
        slot = Scene(id);
        GameController.Get().SetCurrentState(Install(slot));
        Program.Press(PCBSInput.m_exit);
        Assert.Equal(PCBS.GameState.WalkingState, GameController.Get().GetCurrentGameState());
        // This uses Unity's object-to-bool conversion. The assertion holds only if the slot has no
        // component and the indicator is hidden.
        Assert.False(slot.GetComponent() || CommonUI.RotationIndicator.activeSelf);
        Assert.Single(CareerStatus.Get().GetInventory());
    }

    [Fact]
    public void ScrewsTurnByHandOneClickOrAutomatically()
    {
        // ScrewUpgrade makes each screw take 13 frames (13, 26, 39); AutoBuild makes it take 15
        // (13, 28, 43). Without upgrades a screw takes 61 frames.
        Assert.Contains("frame 13: screw screws: 2\nframe 26: screw screws: 1\nframe 39: bridge slides in\n", Run("install", "GPU_MID", "ScrewUpgrade"));
        Assert.Contains("frame 13: screw screws: 2\nframe 28: screw screws: 1\nframe 43: bridge slides in\n", Run("install", "GPU_MID", "AutoBuild"));
        // With AutoStandOffs and InstallSpeedUpgrade, each standoff takes 15 frames and the slide
        // takes 16 (30 to 46).
        Assert.Contains("frame 0: screw standoffs: 2 (part hidden)\nframe 15: screw standoffs: 1 (part hidden)\nframe 30: slide in\nframe 46: screw screws: 2\n", Run("install", "MB_ATX_1", "AutoStandOffs", "InstallSpeedUpgrade"));
    }

    [Fact]
    public void HardModeOutlinesOnlyTheScrewUnderTheCursor()
    {
        foreach (bool hard in new[] { false, true })
        {
            Slot slot = Scene("FAN_120");
            // Hard mode is set after Scene, so it applies to the career status of the scene just
            // built.
            CareerStatus.Get().m_hardMode = hard;
            GameController.Get().SetCurrentState(Install(slot));
            // Twenty frames cover the 13-frame slide, so the screws are in place before the cursor
            // is moved.
            Program.Step(20);
            Screw[] screws = slot.GetComponent().GetComponentsInChildren<Screw>();
            Input.mousePosition = Program.ScreenPoint(screws[0].transform.position);
            Program.Step();
            cakeslice.CustomOutline under = screws[0].GetComponent<cakeslice.CustomOutline>(), other = screws[1].GetComponent<cakeslice.CustomOutline>();
            Assert.True(under.enabled && under.color == cakeslice.CustomOutline.REMOVABLE);
            // Only in hard mode is the screw that is not under the cursor left without an outline.
            Assert.Equal(!hard, other.enabled);
        }
    }

    [Fact]
    public void PumpSettlesAndBridgeGoesToTheFirstCardSlot()
    {
        Slot slot = Scene("FAN_120");
        Prefab("FAN_120", p => Program.Add<Pump>(Program.Child("Pump", p.transform)));
        string output = Drive(Install(slot));
        // The pump lowers once the part is in, and the state then returns to walking. The pump
        // ends at its local origin.
        Assert.Contains("frame 135: pump lowers\nstate: WalkingState\n", output);
        Assert.Equal(Vector3.zero, slot.GetComponentInChildren<Pump>().transform.localPosition);

        slot = Scene("GPU_MID");
        Motherboard mb = slot.GetComponentInParent<Motherboard>();
        GameObject firstSlot = new GameObject("First slot");
        firstSlot.transform.parent = mb.transform;
        ComponentPC card = Program.Add<ComponentPC>(Program.Child("Card", firstSlot.transform));
        Slot first = firstSlot.AddComponent<Slot>();
        first.RefreshComponent();
        // Inserting at index 0 makes the new slot, with its card, the motherboard's first GPU
        // slot. The bridge is then expected under that card, not under the card being installed.
        mb.gpuSlots.Insert(0, first);
        Assert.Contains("frame 135: bridge slides in\n", Drive(Install(slot)));
        Assert.Same(card.transform, mb.GetComponentInChildren<MGPUBridge>().transform.parent);
    }

    [Fact]
    public void EndSettlesPowerCablesAndTheComboChain()
    {
        // Cables are reported as plugged only with both auto-connect upgrades. Without them the
        // list is empty.
        Assert.Contains("plugged: 201, 207, 115, 218\n", Run("install", "MB_ATX_1", "auto", "InternalAutoConnect", "AutoConnect"));
        Assert.Contains("plugged: \n", Run("install", "MB_ATX_1", "auto"));

        Slot slot = Scene("FAN_120", "AutoBuild");
        slot.GetComponentInParent<Case>().m_isRunning = true;
        // The prefab names a next part for the combo and carries a pump. After the install, that
        // next part is expected as the selected item and the fan as the last component installed.
        Prefab("FAN_120", p => { p.GetComponent<ComponentPC>().m_nextPartIdInCombo = "HDD_1TB"; Program.Add<Pump>(Program.Child("Pump", p.transform)); });
        Drive(Install(slot));
        ComponentPC fan = slot.GetComponent();
        Assert.True(fan.m_powered);
        Assert.Equal("HDD_1TB", GameController.Get().selectedItem.GetPartId());
        Assert.Same(fan, GameController.Get().LastComponentInstalled);

        Slot slot2 = Program.Add<Slot>(Program.Child("Slot 2", slot.transform.parent));
        Prefab("HDD_1TB", p => p.AddComponent<Radiator>());
        // The fan install empties the inventory. Adding the selected item back lets Install's
        // First() pick it for the second slot.
        CareerStatus.Get().AddItemToInventory(GameController.Get().selectedItem);
        Drive(Install(slot2));
        ComponentPC radiator = slot2.GetComponent();
        // The two parts are linked both ways. The fan is the combo's first member, and the
        // radiator's pump is the fan's pump.
        Assert.Same(fan, radiator.PreviousComponentInCombo);
        Assert.Same(radiator, fan.NextComponentInCombo);
        Assert.Same(fan, radiator.FirstComponentInCombo);
        Assert.Same(fan.GetComponentInChildren<Pump>(), radiator.GetComponent<Radiator>().m_pump);

        // A case part rebuilds the case: the parts it brings light up as the case runs.
        try
        {
            // One extra HTML table row defines PANEL as a case part. The finally block reloads the
            // plain database so later tests do not see it.
            PartsDatabase.Load(Resources.Load<TextAsset>("Parts").text + "<table><tr><th>Part Type</th><th>ID</th></tr><tr><td>Case Part</td><td>PANEL</td></tr></table>", "t.html");
            slot = Scene("PANEL");
            slot.GetComponentInParent<Case>().m_isRunning = true;
            Prefab("PANEL", p => Program.Add<ComponentPC>(Program.Child("LED", p.transform)));
            Drive(Install(slot));
            Assert.True(slot.GetComponent().GetComponentsInChildren<ComponentPC>().All(c => c.m_powered));
        }
        finally
        {
            PartsDatabase.Load(Resources.Load<TextAsset>("Parts").text, "Parts.html");
        }
    }

    [Fact]
    public void BackMidwayReversesTheRunningStep()
    {
        string output = Run("install", "GPU_MID", "cancel");
        // Back is pressed after the second screw. Unscrewing starts three frames later (74 to 77)
        // and takes 14 frames before the slide out. Both the attach and the remove sounds are
        // heard, and the part returns to the inventory.
        Assert.Contains("frame 74: screw screws: 1\nback pressed\nframe 77: unscrew screws: 1\nframe 91: slide out\n", output);
        Assert.Contains("part: removed\nsounds: attach (metal), remove (metal)\ninventory: GPU_MID (filth 0)\n", output);

        output = Run("install", "MB_ATX_1", "cancel");
        // Cancelling during a standoff unscrews it and returns straight to walking, because the
        // part was never slid in.
        Assert.Contains("frame 61: screw standoffs: 1 (part hidden)\nback pressed\nframe 64: unscrew standoffs: 1 (part hidden)\nstate: WalkingState\npart: removed\n", output);
        Assert.Contains("inventory: MB_ATX_1 (filth 0)\n", output);

        // Back while sliding in slides the part out at once.
        Slot slot = Scene("FAN_120");
        InstallingPartState state = Install(slot);
        GameController.Get().SetCurrentState(state);
        Program.Step(5);
        Program.Press(PCBSInput.m_exit);
        // Drive's frame count restarts at 0, so the slide out is reported as the first thing it
        // does.
        Assert.Contains("frame 0: slide out\nstate: WalkingState\n", Drive(state));

        // Once the cancelled work is over, the next install waits for the player's screws again.
        slot = Scene("GPU_MID");
        // Cancel is passed to the host for this drive; a second install on the same slot follows.
        Drive(Install(slot), true);
        state = Install(slot);
        GameController.Get().SetCurrentState(state);
        Program.Step(300);
        // After 300 frames with no input, the new state is still current. It waits for the player
        // instead of finishing the way the cancelled run did.
        Assert.Same(state, GameController.Get().GetCurrentStateForOneSpecificInstanceWhereINeedItDontUseThisGenerically());

        slot = Scene("GPU_MID");
        GameController.Get().m_gameMode = GameMode.HOW_TO_BUILD_A_PC;
        CommonUI.inGameMenu = new GameObject("Menu").AddComponent<InGameMenu>();
        GameController.Get().SetCurrentState(Install(slot));
        Program.Press(PCBSInput.m_exit);
        // In the how-to-build mode, with an in-game menu set, back is expected to lead to the UI
        // state instead of walking.
        Assert.Equal(PCBS.GameState.UI, GameController.Get().GetCurrentGameState());
    }

    [Fact]
    public void HoldingPanMovesTheCameraAgainstTheCursor()
    {
        Slot slot = Scene("GPU_MID");
        GameController.Get().SetCurrentState(Install(slot));
        Transform camera = Camera.main.transform;
        Program.Hold(PCBSInput.m_panCamera, true);
        Program.Step();
        Input.mousePosition += new Vector3(100, 50, 0);
        Program.Step();
        // A 100 by 50 pixel drag moves the camera by -0.2 and -0.1, that is 0.002 units per pixel
        // against the cursor. z stays at -1. Each value is compared within 1e-5.
        Assert.Equal(new[] { -0.2f, -0.1f, -1f }, new[] { camera.position.x, camera.position.y, camera.position.z }, (a, b) => Math.Abs(a - b) < 1e-5f);
    }

    [Fact]
    public void RemovedPartReturnsToInventoryOnlyOnce()
    {
        // Free build: a fresh copy with the same filth is installed, the inventory keeps its own.
        Slot slot = Scene("SSD_500");
        GameController.Get().m_gameMode = GameMode.FREEBUILD;
        PartInstance owned = CareerStatus.Get().GetInventory().First();
        owned.SetFilth(0.3f);
        Drive(Install(slot));
        // The inventory keeps the very instance it had. The installed part is a different instance
        // that carries the same filth of 0.3.
        Assert.Same(owned, CareerStatus.Get().GetInventory().Single());
        Assert.NotSame(owned, slot.GetComponent().GetPartInstance());
        Assert.Equal(0.3f, slot.GetComponent().GetPartInstance().GetFilth());
        // Removing it in free build adds no second copy.
        Drive(InstallingPartState.UninstallState(slot.GetComponentInParent<Case>(), Camera.main, slot.GetComponent()));
        Assert.Single(CareerStatus.Get().GetInventory());

        // A slot that keeps its part leaves a placeholder; a later member of a combo is not returned.
        foreach (bool keep in new[] { true, false })
        {
            slot = Scene("SSD_500");
            // The inventory is cleared first, so any part returned by the removal would show up as
            // an entry.
            CareerStatus.Get().m_inventory.Clear();
            slot.leaveAttachedWhenRemoved = keep;
            ComponentPC c = slot.InstantiatePart(new PartInstance("SSD_500"), false);
            c.PreviousComponentInCombo = keep ? null : new GameObject("First").AddComponent<ComponentPC>();
            Drive(InstallingPartState.UninstallState(slot.GetComponentInParent<Case>(), Camera.main, c));
            Assert.Empty(CareerStatus.Get().GetInventory());
            // When the slot keeps its part, the component is expected to survive as an active
            // placeholder. Otherwise it is a later combo member, and nothing is returned.
            Assert.Equal(keep, c && c.m_isPlaceholder && c.gameObject.activeSelf);
        }

        // Removing the air cooler turns the CPU paste off; removing an SSD leaves it on.
        Assert.Contains("CPU paste: off\n", Run("uninstall", "COOLER_AIR_1"));
        Assert.Contains("CPU paste: on\n", Run("uninstall", "SSD_500"));
    }
}
