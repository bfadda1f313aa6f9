/*
 * Tests of the HUD, the workshop lights, the cupboard, the delivery box and world interactions,
 * each run through the host as a player starts it; then the rules they rest on: the prompt row
 * under the DLC, the back icon, what the player holds, the IT-support range rule, the light
 * profile pairs, input presses, the camera controls listed while working on a PC, and the state stack.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.PostProcessing;
using Xunit;
using static HostOutput;

/// <summary>
/// The host-run tests match printed lines. The others build scenes through Scene or the Program
/// helpers and check components and GameController state directly.
/// </summary>
public class WorkshopTests
{
    /// <summary>
    /// Resets the engine loop so each scene starts empty, then builds the workshop for the given
    /// mode and returns its controller.
    /// </summary>
    static GameController Scene(GameMode mode)
    {
        EngineLoop.Reset();
        return Program.WorkshopScene(mode);
    }

    [Fact]
    public void HudLaysOutPromptsAndCrosshair()
    {
        string output = Run("hud", "100", "60");
        // Two prompts fill slots 1 and 2 at y -400, and the unused slots 3 and 4 are cleared.
        Assert.Contains("slot 1: [Mouse0] Prompt 1 at (-100.00, -400.00, 0.00)", output);
        Assert.Contains("slot 2: [Mouse1] Prompt 2 at (40.00, -400.00, 0.00)", output);
        Assert.Contains("slot 3: cleared", output);
        Assert.Contains("slot 4: cleared", output);
        // Moving the prompts down puts the row at y -200, and moving them back restores -400.
        Assert.Contains("prompts moved down: y -200", output);
        Assert.Contains("prompts moved back: y -400", output);
        // The crosshair shows only in the walking state and keeps the same screen position across
        // the switch to UI and back.
        Assert.Contains("state WalkingState, crosshair on at (960.00, 540.00, 0.00)\nstate UI, crosshair off", output);
        Assert.Contains("off at (960.00, 540.00, 0.00)\nstate WalkingState, crosshair on", output);
        Assert.Contains("back icon: none", output);
    }

    [Fact]
    public void LightSwitchFlipsEveryCamerasProfile()
    {
        string output = Run("lights", "toggle", "toggle");
        Assert.Contains("looking at Light switch: [Mouse0] Switch the lights", output);
        // The trailing newline pins the list to exactly these two cameras.
        Assert.Contains("lights on: Main Camera Lights on, Monitor camera Lights on\n", output);
        Assert.Contains("lights off: Main Camera Lights off, Monitor camera Lights off\n", output);
        // Splitting on the marker counts its occurrences: two lines report lights on.
        Assert.Equal(2, output.Split("lights on:").Length - 1);
    }

    [Fact]
    public void CupboardStoresTheCarriedPC()
    {
        string output = Run("cupboard", "carry");
        Assert.Contains("looking at Cupboard: [Mouse0] Store PC", output);
        // Storing puts the carried PC beside the one already stored and frees the hands.
        Assert.Contains("state WalkingState; stored: Stored PC, Carried PC; hands free: True", output);
        Assert.Contains("storage UI hidden", output);
    }

    [Fact]
    public void DeliveryBoxCollectsTheDeliveries()
    {
        string output = Run("delivery", "CPU_4C", "RAM_8GB");
        // The output starts with the box shown and highlighted, and ends with it hidden once
        // collected.
        Assert.StartsWith("box: shown, highlighted True\nlooking at Delivery box: [Mouse0] Collect delivery", output);
        Assert.Contains("state UI; manifest shown: Quantel Q5 4-Core, Memrix Swift 8GB 3200MHz", output);
        // Collected parts move to the inventory by id.
        Assert.Contains("inventory: CPU_4C, RAM_8GB; COLLECT_DELIVERY tutorial wanted: False", output);
        Assert.EndsWith("box: hidden\n", output);
    }

    // The world-interaction job: what the walking state runs for the object looked at.
    [Fact]
    public void OnlyPressedControlsFireOncePerPress()
    {
        Scene(GameMode.FREEBUILD);
        var fired = new List<string>();
        // One interaction is added per control, and each records its name when it fires.
        var controls = new[] { WorldInteraction.Control.HOLD_DEFAULT, WorldInteraction.Control.DEFAULT, WorldInteraction.Control.ALTERNATIVE, WorldInteraction.Control.POWER };
        Probe probe = Program.Interactable<Probe>("Probe", new Vector3(0, 0, 3), p =>
        {
            foreach (var control in controls)
                p.m_interactions.Add(new WorldInteraction(control.ToString(), control, () => fired.Add(control.ToString())));
        });
        // A press of the action key fires DEFAULT only. Holding the secondary key for three frames
        // fires ALTERNATIVE once, and the power press fires POWER. HOLD_DEFAULT does not fire in
        // this sequence.
        Program.Interact(probe, PCBSInput.m_action);
        Program.Hold(PCBSInput.m_secondaryAction, true);
        Program.Step(3);
        Program.Hold(PCBSInput.m_secondaryAction, false);
        Program.Press(PCBSInput.m_power);
        Assert.Equal(new[] { "DEFAULT", "ALTERNATIVE", "POWER" }, fired);
        // Although it did not fire, HOLD_DEFAULT is the first prompt listed.
        Assert.Equal("[Mouse0] HOLD_DEFAULT", Program.ShownPrompts()[0]);
    }

    // Outside the workshop, a screw under the cursor lists the camera controls after its prompt.
    [Fact]
    public void HoveredScrewListsTheCameraControls()
    {
        EngineLoop.Reset();
        Slot slot = Program.InstallScene("RAM_8GB", new List<string>());
        GameObject hud = Program.Inactive("HUD");
        Program.HUD(hud.transform, false);
        Program.Activate(hud);
        ComponentPC part = slot.InstantiatePart(new PartInstance("RAM_8GB"), false);
        GameController.Get().SetCurrentState(InstallingPartState.UninstallState(slot.GetComponentInParent<Case>(), Camera.main, part));
        // Places the cursor on the screen point of the part's screw. Two frames then let the hover
        // and the prompts update.
        Input.mousePosition = Program.ScreenPoint(part.GetComponentInChildren<Screw>().transform.position);
        Program.Step(2);
        Assert.Equal(new[] { "[Mouse0] Unscrew", "[Mouse1] Rotate camera", "[Mouse2] Pan camera" }, Program.ShownPrompts());
    }

    public class Probe : MonoInteractable
    {
        /// <summary>
        /// Tests fill this list before activation, and GetInteractions returns the same list each
        /// time.
        /// </summary>
        public List<WorldInteraction> m_interactions = new List<WorldInteraction>();

        public override List<WorldInteraction> GetInteractions()
        {
            return m_interactions;
        }
    }

    [Fact]
    public void UnderTheDlcOnlyThePromptBackgroundToggles()
    {
        Scene(GameMode.DLC_ESPORTS);
        RectTransform root = (RectTransform)CommonUI.dlcActionRoot;
        // Under the DLC, two prompts switch on the shared background, and the second sits at x 0.
        CommonUI.ShowWorldInteractionInfo(new List<WorldInteraction> { new WorldInteraction("A", WorldInteraction.Control.DEFAULT, null), new WorldInteraction("B", WorldInteraction.Control.DEFAULT, null) });
        Assert.True(CommonUI.dlcActionBackground.enabled);
        Assert.Equal(0, CommonUI.actions[1].gameObject.rectTransform().anchoredPosition.x);
        // Moving down sets the root to y -200 and spreads the second prompt to x 120. Moving back
        // returns the root to -400.
        CommonUI.MoveWorldInteractionPrompts(true);
        Assert.Equal(-200, root.anchoredPosition.y);
        Assert.Equal(120, CommonUI.actions[1].gameObject.rectTransform().anchoredPosition.x);
        CommonUI.MoveWorldInteractionPrompts(false);
        Assert.Equal(-400, root.anchoredPosition.y);
        // A null list clears the prompts and switches the background off.
        CommonUI.ShowWorldInteractionInfo(null);
        Assert.False(CommonUI.dlcActionBackground.enabled);
    }

    [Fact]
    public void BackIconOnlyInJoystickMode()
    {
        // Only joystick mode shows the back icon, with JoystickButton1 at x -58.
        Assert.Contains("back icon: JoystickButton1 at x -58", Run("hud", "joystick"));
        Assert.Contains("back icon: none", Run("hud"));
    }

    [Theory]
    [InlineData("empty", "storage UI shown: Stored PC; sounds: cupboard open", "state UI; stored: Stored PC; hands free: True")]
    [InlineData("holding", "looking at Cupboard: Put down what you are holding first", "state WalkingState; stored: Stored PC; hands free: False")]
    public void CupboardOffersWhatTheHandsAllow(string hands, string expected, string state)
    {
        string output = Run("cupboard", hands);
        Assert.Contains(expected, output);
        Assert.Contains(state, output);
    }

    [Fact]
    public void ItSupportBoxStaysHiddenWhileThePlayerIsNear()
    {
        // The box stays hidden while the player is near and shows once they move away. With
        // nothing delivered it stays hidden and offers no prompt.
        string output = Run("delivery", "CPU_4C", "near");
        Assert.Contains("box: hidden\nbox: shown, highlighted True\nlooking at Delivery box: [Mouse0] Collect delivery", output);
        Assert.Contains("inventory: CPU_4C;", output);
        Assert.Contains("box: hidden\nlooking at Delivery box: no prompt", Run("delivery"));
    }

    [Fact]
    public void AppliedLightProfilesFollowTheLightsUntilReset()
    {
        Scene(GameMode.FREEBUILD);
        var profiles = new Dictionary<string, PostProcessingProfile>();
        foreach (string name in new[] { "on", "off", "xmas on", "xmas off" })
            profiles[name] = new PostProcessingProfile { name = name };
        GameObject cam = Program.Inactive("Camera");
        PostProcessingBehaviour fx = Program.Add<PostProcessingBehaviour>(cam);
        PCBS.CheckWorkshopLights lights = Program.Add<PCBS.CheckWorkshopLights>(cam, l => { l.m_fxProfileLightsOn = profiles["on"]; l.m_fxProfileLightsOff = profiles["off"]; });
        Program.Activate(cam);
        // The applied pair overrides the on profile. With null for off, switching the lights off
        // uses the component's base off profile.
        lights.ApplyLightProfiles(profiles["xmas on"], null);
        Assert.Equal("xmas on", fx.profile.name);
        GameController.Get().ToggleLights();
        lights.UpdateLights();
        Assert.Equal("off", fx.profile.name);
        // After reset, switching the lights on again uses the base on profile rather than the
        // applied one.
        lights.ResetLightProfiles();
        GameController.Get().ToggleLights();
        lights.UpdateLights();
        Assert.Equal("on", fx.profile.name);
    }

    [Fact]
    public void AnInputPressIsConsumedOnce()
    {
        EngineLoop.Reset();
        Program.Hold(PCBSInput.m_action, true);
        Assert.True(PCBSInput.m_action.IsDown());
        // The press reads once through ConsumeDown, and a second call in the same frame returns
        // false.
        Assert.True(PCBSInput.m_action.ConsumeDown());
        Assert.False(PCBSInput.m_action.ConsumeDown());
        // On the next frame the key is held but no longer down.
        EngineLoop.Step();
        Assert.True(PCBSInput.m_action.IsHeld());
        Assert.False(PCBSInput.m_action.IsDown());
        // Disabling input hides even a held key. The flag is static, so it is switched back on for
        // later tests.
        PCBSInput.m_isInputEnabled = false;
        Assert.False(PCBSInput.m_action.IsHeld());
        PCBSInput.m_isInputEnabled = true;
    }

    [Fact]
    public void BackLeavesUIStatesButNeverTheWalkingState()
    {
        GameController game = Scene(GameMode.FREEBUILD);
        bool cancelled = false;
        // A box given a cancel callback and no yes action hides its No button.
        MessageBox.Show("Title", "Body", null, false, null, () => cancelled = true);
        GameObject box = CommonUI.messageBox.gameObject;
        Assert.True(box.activeSelf);
        Assert.False(CommonUI.messageBox.m_no.gameObject.activeSelf);
        // Back runs the cancel callback and closes the box. A second back in the walking state
        // changes nothing.
        Program.Press(PCBSInput.m_exit);
        Assert.True(cancelled);
        Assert.False(box.activeSelf);
        Program.Press(PCBSInput.m_exit);
        Assert.Equal(PCBS.GameState.WalkingState, game.GetCurrentGameState());

        bool yes = false;
        // This box is expected to ignore back and stay in UI until Yes is clicked, which runs the
        // callback and returns to walking.
        MessageBox.Show("Title", "Body", () => yes = true, true, () => { });
        Program.Press(PCBSInput.m_exit);
        Assert.Equal(PCBS.GameState.UI, game.GetCurrentGameState());
        CommonUI.messageBox.m_yes.onClick.Invoke();
        Assert.True(yes);
        Assert.Equal(PCBS.GameState.WalkingState, game.GetCurrentGameState());
    }
}
