/*
 * Animates one part into or out of a case slot, frame by frame. m_dir sets the direction: +1 to
 * install, -1 to uninstall. m_updateFn holds the current step, and each step hands over by
 * reassigning it. Installing runs standoffs (if any), then optional orientation, then the
 * slide-in, then screws, then the pump or bridge, then returns to the previous state. Uninstalling
 * runs the same chain backwards. HandleExit can reverse the work midway. OnStateDestroy settles
 * inventory, cables, the slot's position and the component's fate.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using I2.Loc;

public class InstallingPartState : WorkingOnComputerStateBase {
    PartInstance m_part;
    Slot m_slot;
    GameObject m_tempStandOffParent;
    ComponentPC m_component;
    List<Screw> m_standOffs = new List<Screw>();
    List<Screw> m_screws;
    List<Screw> m_doneScrews = new List<Screw>();
    List<Screw> m_doneStandOffs = new List<Screw>();
    List<Screw> m_autoScrews = new List<Screw>();
    /// <summary>
    /// The orientation mode of the part being installed. It decides whether the player rotates the
    /// part before it slides in.
    /// </summary>
    PartDesc.OrientationOption m_orient;
    /// <summary>
    /// Player-chosen rotation around the orientation axis. It is kept within -180..180 and snaps to
    /// 0 or ±180 on release.
    /// </summary>
    float m_degrees;
    /// <summary>
    /// Rotation at the start of orienting. Each frame rebuilds the rotation from this value, so
    /// drags never accumulate rounding.
    /// </summary>
    Quaternion m_initialOrient;
    Vector2 m_firstClickPos;
    Vector2 m_lastMousePos;
    Transform m_parent;
    /// <summary>
    /// True after a press that has not yet dragged more than 5% of the screen width. Only such a
    /// click confirms an orientation.
    /// </summary>
    bool m_accept;
    /// <summary>
    /// Result of the last collision test. It is false when the part, placed at home, would collide
    /// with something in the case.
    /// </summary>
    bool m_canInstall;
    const float s_rotationInstallSpeed = 1f;
    const float s_rotationAutoSpeedMod = 4f;
    const float s_movementInstallSpeed = 1F;
    const float s_movementAutoSpeedMod = .8f;
    const float s_screwTouchTolerance = .017f;
    float m_movementInstallSpeed = s_movementInstallSpeed;

    /// <summary>
    /// +1 while installing and -1 while uninstalling. It also signs the Tighten amount, so screws
    /// turn the matching way.
    /// </summary>
    float m_dir = 1;
    MGPUBridge m_mGPUBridge;
    Vector3 m_bridgePosition;
    Pump m_pump;
    Vector3 m_pumpHomePos;
    Vector3 m_pumpUninstallPos;
    /// <summary>
    /// World offset from the slot's home position to the component. Adding it to the home or
    /// uninstall position gives the component's target, so parts whose pivot is not at the slot
    /// still line up.
    /// </summary>
    Vector3 m_positionOffset;
    Vector3 m_assemblyOffset;
    Vector3 m_slotPositionInCase;
    Vector3 m_slotTargetInCase;
    /// <summary>
    /// The step Tick runs each frame. Steps chain by replacing it, and HandleExit compares against
    /// it to swap the slide direction.
    /// </summary>
    System.Action m_updateFn;
    bool m_auto;
    bool m_cancelled;
    /// <summary>
    /// Whether a screw was highlighted last frame. The interaction prompt is only re-sent when this
    /// changes.
    /// </summary>
    bool m_lastHighlit = false;
    bool m_autoStandoff;
    bool m_oneClickScrew;
    /// <summary>
    /// Collision setting on entry. Collisions are turned off while working and restored from this
    /// value on exit.
    /// </summary>
    bool m_restoreCollisions;
    public InstallingPartState(Case caseC, Camera camera, PartInstance inst, Slot slot): base(caseC, camera) {
        m_part = inst;
        m_slot = slot;
        m_restoreCollisions = GameController.Get().CollisionsEnabled;
        // In career play, a normal part is taken out of inventory. In freebuild, or for a part
        // with a sub-part, a fresh copy carrying the same filth is installed and the inventory is
        // left as it is.
        if(CareerStatus.Get() != null) {
            if(GameController.Get().m_gameMode != GameMode.FREEBUILD && m_part.GetPart().m_subPart == null) {
                CareerStatus.Get().RemoveItemFromInventory(m_part);
            } else {
                PartInstance newInst = new PartInstance(m_part.GetPartId());
                newInst.SetFilth(m_part.GetFilth());
                m_part = newInst;
            }
            ctrl.selectedItem = null;
        }
        m_part.SetFlipped(false);
        m_component = m_slot.InstantiatePart(m_part, false);
        // Links this component after the previously installed one when that one names a follow-up
        // part, forming the combo chain that OnStateExit and OnStateDestroy walk.
        if(ctrl.LastComponentInstalled != null && !string.IsNullOrEmpty(ctrl.LastComponentInstalled.NextPartIdInCombo) && m_component != null) {
            ctrl.LastComponentInstalled.NextComponentInCombo = m_component;
            m_component.PreviousComponentInCombo = ctrl.LastComponentInstalled;
        }
        caseC.OnChangePart(m_component.gameObject);
        m_positionOffset = m_component.transform.position - m_slot.GetHomePos();
        FinishInit();
        // With standoffs, the component stays hidden until the standoffs are screwed. DoScrewsStep
        // then starts the slide-in.
        if(m_standOffs.Count > 0) {
            m_component.gameObject.SetActive(false);
            StartScrews(m_standOffs, m_doneStandOffs);
        } else {
            StartInstallComponent();
        }
    }
    /// <summary>
    /// Private uninstall constructor, reached through UninstallState. It starts from the pump or
    /// bridge step, so the last install step is undone first.
    /// </summary>
    InstallingPartState(Case caseC, Camera camera, ComponentPC component):base(caseC, camera) {
        m_dir = -1;
        m_component = component;
        m_slot = component.GetComponentInParent<Slot>();
        m_restoreCollisions = GameController.Get().CollisionsEnabled;
        m_component.SetPowered(false);
        m_positionOffset = m_component.transform.position - m_slot.GetHomePos();
        FinishInit();
        StartSecondaryAnimationStep();
    }
    public override PCBS.GameState GetState() {
        return PCBS.GameState.InstallingPartState;
    }
    /// <summary>
    /// The first call reverses the work in progress instead of leaving. It flips m_dir, swaps the
    /// slide step, and moves finished screws and standoffs back into the pending lists so they get
    /// undone. It also forces automatic mode so the reversal finishes without input. Later calls do
    /// nothing but return true. In the how-to-build mode it opens the in-game menu instead.
    /// </summary>
    public override bool HandleExit() {
        if(ctrl.m_gameMode == GameMode.HOW_TO_BUILD_A_PC) {
            ctrl.SetCurrentState(new UIState(CommonUI.inGameMenu.gameObject, null));
        } else if(!m_cancelled) {
            m_cancelled = true;
            m_autoStandoff = m_auto = ctrl.ForceFastWork = true;
            m_movementInstallSpeed = s_movementAutoSpeedMod;
            m_dir = -m_dir;
            if(m_updateFn == AnimateComponentStep) {
                m_updateFn = AnimateOutComponentStep;
            } else if(m_updateFn == AnimateOutComponentStep) {
                m_updateFn = AnimateComponentStep;
            }
            // The lambda running DoScrewsStep holds these same list objects. Refilling them in
            // place makes a screw step in progress continue in the new direction.
            m_screws.AddRange(m_doneScrews);
            m_doneScrews.Clear();
            m_standOffs.AddRange(m_doneStandOffs);
            m_doneStandOffs.Clear();
            m_autoScrews.Clear();
        }
        return true;
    }
    public static InstallingPartState UninstallState(Case caseC, Camera camera, ComponentPC component) {
        return new InstallingPartState(caseC, camera, component);
    }
    /// <summary>
    /// Splits the component's screws into standoffs and ordinary screws and adds the assembly's
    /// screws, inactive ones included. It records the positions that the animation steps move
    /// between.
    /// </summary>
    void FinishInit() {
        m_standOffs = m_component.GetScrews().Where(x => x.m_isStandOff).ToList();
        m_screws = m_component.GetScrews().Where(x => !x.m_isStandOff).ToList();
        if(m_slot.m_assembly) {
            m_screws.AddRange(m_slot.m_assembly.GetComponentsInChildren<Screw>(true));
        }
        // Standoffs go under a temporary transform so they can be shown and screwed while the
        // component itself is inactive. They return to the component in AnimateComponentStep or
        // OnStateDestroy.
        if(m_standOffs.Count > 0) {
            m_tempStandOffParent = m_slot.CreateDummyTransform(m_component.gameObject);
            foreach(var standOff in m_standOffs) {
                standOff.transform.parent = m_tempStandOffParent.transform;
            }
        }
        if(m_slot.m_slotType == Slot.SlotType.PCI) {
            if(m_dir <= 0) {
                // When uninstalling, the bridge found for this card is made a child of the card so
                // it moves with it. OnStateDestroy may have parented it to another GPU.
                MGPUBridge bridge = m_component.FindBridge();
                if(bridge) {
                    bridge.transform.parent = m_component.transform;
                }
            }
            m_mGPUBridge = m_component.GetComponentInChildren<MGPUBridge>();
            if(m_mGPUBridge) {
                // Stored in the slot's local frame as an offset from the home position. The
                // bridge's target can then be rebuilt from either the home or the uninstall
                // position.
                m_bridgePosition = m_slot.transform.InverseTransformDirection(m_mGPUBridge.transform.position - m_slot.GetHomePos());
                if(m_dir > 0) {
                    m_mGPUBridge.gameObject.SetActive(false);
                }
            }
        }
        if(m_slot.m_slotType == Slot.SlotType.CASE_COOLER) {
            m_pump = m_component.GetComponentInChildren<Pump>();
            if(m_pump) {
                m_pumpHomePos = m_pump.transform.localPosition;
                // The uninstall position is the pump raised half a unit along its own up axis.
                // Installing starts from this raised position. Uninstalling restores the home
                // position and rises to it later.
                m_pump.transform.position += m_pump.transform.up * .5f;
                m_pumpUninstallPos = m_pump.transform.localPosition;
                if(m_dir <= 0) {
                    m_pump.transform.localPosition = m_pumpHomePos;
                }
            }
        }
        // Saved in case space so OnStateDestroy and AnimateComponentStep can return the slot after
        // it has been moved for an assembly.
        m_slotPositionInCase = m_case.transform.InverseTransformPoint(m_slot.transform.position);
        if(m_slot.m_assembly) {
            m_assemblyOffset = m_slot.transform.InverseTransformPoint(m_slot.m_assembly.transform.position);
        }
    }
    /// <summary>
    /// Places the component at the uninstall position, rotated if the slot uses a rotating install,
    /// and moves any assembly out with the slot. It then picks the next step: the slide-in
    /// directly, or the player-driven orientation first.
    /// </summary>
    void StartInstallComponent() {
        foreach(var screw in m_screws) {
            screw.StartInstall();
        }
        m_component.transform.position = m_slot.GetUninstallPosition() + m_positionOffset;
        if(m_slot.RotatingInstall()) {
            m_component.transform.localEulerAngles = m_slot.GetUninstallRotation();
        }
        if(m_slot.m_assembly) {
            m_slot.transform.position = m_slot.GetAssemblyUninstallPosition();
            m_slot.m_assembly.transform.position = m_slot.transform.TransformPoint(m_assemblyOffset);
        }
        m_component.gameObject.SetActive(true);
        m_orient = m_component.GetPartInstance().GetPart().GetOrientable();
        // Slot-specific orientations are decided by the slot's installFlipped flag, so no player
        // rotation is needed.
        if(m_orient == PartDesc.OrientationOption.SLOT_SPECIFIC_Y_180 || m_orient == PartDesc.OrientationOption.SLOT_SPECIFIC_Z_180) {
            m_updateFn = AnimateComponentStep;
            m_component.GetPartInstance().SetFlipped(m_slot.installFlipped);            
        } else if(m_orient != PartDesc.OrientationOption.FIXED) {
            m_updateFn = OrientComponentStep;
            m_degrees = 0;
            m_lastMousePos = InputModule.GetLocalCursorPos();
            m_parent = m_component.transform.parent;
            // Parented to the case while orienting, so the rotation is measured in case space. The
            // original parent is restored once the orientation is accepted or cancelled.
            m_component.transform.parent = m_case.transform;
            m_initialOrient = m_component.transform.localRotation;
            CommonUI.RotationIndicator.SetActive(true);
            CommonUI.RotationIndicator.transform.parent = m_component.transform;
            CommonUI.RotationIndicator.transform.position = m_component.GetComponent<Collider>().bounds.center;
            // The indicator sits at the collider centre, reduced to the single local axis the part
            // turns around.
            var indicatorPos = CommonUI.RotationIndicator.transform.localPosition;
            if(m_orient == PartDesc.OrientationOption.Z_180) {
                CommonUI.RotationIndicator.transform.localPosition = new Vector3(0, 0, indicatorPos.z);
            } else if(m_orient == PartDesc.OrientationOption.Y_180) {
                CommonUI.RotationIndicator.transform.localPosition = new Vector3(0, indicatorPos.y, 0);
            }
            CommonUI.RotationIndicator.transform.localEulerAngles = m_orient == PartDesc.OrientationOption.Y_180 ? Vector3.zero : new Vector3(90, 0, 0);
            foreach (var ccs in m_component.GetComponentsInChildren<IInstallingState>()) {
                ccs.SetInstalling(true);
            }
            TestInstallInCurrentOrientation();
        } else {
            m_updateFn = AnimateComponentStep;
        }
    }
    /// <summary>
    /// Returns standoffs to the temporary parent so they stay visible after the component is
    /// hidden. With an assembly, it records where the slot must slide out to.
    /// </summary>
    void StartUninstallComponent() {
        foreach(var standOff in m_standOffs) {
            standOff.transform.parent = m_tempStandOffParent.transform;
        }
        if(m_component.m_isMadeOfMetal) {
            SoundPlayer.Get().PlaySoundAtSource(SoundPlayer.Get().m_caseRemoveMetalSounds, m_component.transform);
        } else {
            SoundPlayer.Get().PlaySoundAtSource(SoundPlayer.Get().m_caseRemoveNonMetalSounds, m_component.transform);
        }
        if(m_slot.m_assembly) {
            m_slotTargetInCase = m_case.transform.InverseTransformPoint(m_slot.GetAssemblyUninstallPosition());
        }
        m_updateFn = AnimateOutComponentStep;
    }
    public override void OnStateEnter() {
        base.OnStateEnter();
        InitUpgrades();
        if(WorkshopUI.m_workingOnPC) {
            WorkshopUI.m_workingOnPC.gameObject.SetActive(false);
        }
        GameController.Get().CollisionsEnabled = false;
    }
    /// <summary>
    /// Each career upgrade turns on one shortcut: automatic standoffs, one-click screws, automatic
    /// screws, or the 0.8 movement factor. ForceFastWork or the debug flag switches on all of these
    /// except one-click screws.
    /// </summary>
    void InitUpgrades() {
        if(CareerStatus.Get()) {
            m_autoStandoff = CareerStatus.Get().IsUpgradeActive(PartDesc.AutoStandOffs);
            m_oneClickScrew = CareerStatus.Get().IsUpgradeActive(PartDesc.ScrewUpgrade);
            m_auto = CareerStatus.Get().IsUpgradeActive(PartDesc.AutoBuild);
            if(CareerStatus.Get().IsUpgradeActive(PartDesc.InstallSpeedUpgrade)) {
                m_movementInstallSpeed = s_movementAutoSpeedMod;
            }
        }
        if(ctrl.ForceFastWork || DebugVars.s_fastWork) {
            m_auto = true;
            m_autoStandoff = true;
            m_movementInstallSpeed = s_movementAutoSpeedMod;
        }
    }
    public override void OnStateExit() {
        base.OnStateExit();
        // After an install, a combo radiator without a pump gets connected, and the next part of
        // the combo is preselected. After an uninstall, the previous combo member is queued for
        // removal and the slot is pushed for later use.
        if(m_dir > 0) {
            if(m_component.IsInCombo) {
                var rad = m_component.GetComponent<Radiator>();
                if(rad != null && rad.m_pump == null) {
                    rad.FindPumpInComboAndConnect(true);
                }
            }
            if(m_component != null && !string.IsNullOrEmpty(m_component.NextPartIdInCombo)) {
                var pInst = new PartInstance(m_component.NextPartIdInCombo);
                ctrl.selectedItem = pInst;
            }
            ctrl.LastComponentInstalled = m_component;
            ctrl.NextComponentToUninstall = null;
        } else {
            ctrl.LastComponentInstalled = null;
            ctrl.NextComponentToUninstall = m_component.PreviousComponentInCombo;
            ctrl.UninstalledSlots.Push(m_slot);
        }
        GameController.Get().CollisionsEnabled = m_restoreCollisions;
        m_case.ClearBlockingHighlight();
        if(m_restoreCollisions) {
            m_case.ClearDynamicBlockers();            
        }
    }
    /// <summary>
    /// Puts the slot back at its saved case position. When uninstalling, it returns the part to
    /// inventory and either destroys the component or leaves it as a placeholder. When installing,
    /// it reattaches standoffs, sets power and cables, and rebuilds case data.
    /// </summary>
    public override void OnStateDestroy() {
        m_slot.transform.position = m_case.transform.TransformPoint(m_slotPositionInCase);
        if(m_slot.m_assembly) {
            m_slot.m_assembly.transform.position = m_slot.transform.TransformPoint(m_assemblyOffset);
        }
        if(m_dir < 0) {
            var part = m_component.GetComponent<PartInstanceContainer>().GetInstance();
            var leaveAttachedWhenRemoved = m_slot.leaveAttachedWhenRemoved;
            // Inventory only gets the part back in career play, for a part without a sub-part, and
            // when the slot does not keep it attached. In freebuild, it is also skipped if an item
            // with the same id is already in inventory. Within a combo, only the first member is
            // returned.
            if(!leaveAttachedWhenRemoved && CareerStatus.Get() != null && part.GetPart().m_subPart == null && (
                GameController.Get().m_gameMode != GameMode.FREEBUILD || !CareerStatus.Get().GetInventory().Any(x => x.GetPartId() == part.GetPartId()))
                ) {
                if(m_component.PreviousComponentInCombo == null) {
                    part.SetFilth(0);
                    CareerStatus.Get().AddItemToInventory(part);
                }
            }
            // Removing any cooler type clears the CPU's thermal paste state.
            if(part.GetPart().m_type == PartDesc.Type.AIR_COOLER || part.GetPart().m_type == PartDesc.Type.LIQUID_COOLER || part.GetPart().m_type == PartDesc.Type.CPU_BLOCK) {
                var mb = m_case.GetMotherboard();
                var cpu = mb.GetComponentInChildren<CPU>();
                if(cpu) {
                    cpu.SetThermalPasteState(false);
                }
            }
            if(leaveAttachedWhenRemoved) {
                m_component.m_isPlaceholder = true;
                m_component.gameObject.SetActive(true);
            } else {
                Object.DestroyImmediate(m_component.gameObject);
            }
        } else {
            if(m_tempStandOffParent) {
                // Reparenting removes a child from the list, so index 0 always gives the next
                // standoff until none are left.
                while(m_tempStandOffParent.transform.childCount > 0) {
                    m_tempStandOffParent.transform.GetChild(0).parent = m_component.transform;
                }
            }
            m_component.SetPowered(m_case.IsRunning());
            if(CareerStatus.Get()) {
                // Auto-connect upgrades only run once a combo is complete, which means no
                // follow-up part id. Power cables are then connected for every member of the
                // chain.
                if(m_component == null || string.IsNullOrEmpty(m_component.NextPartIdInCombo)) {
                    if(m_case && CareerStatus.Get().IsUpgradeActive(PartDesc.InternalAutoConnect)) {
                        for(var c = m_component.FirstComponentInCombo; c != null; c = c.NextComponentInCombo) {
                            m_case.ConnectCables(GameController.Get().GetCableType(), c.GetComponentsInChildren<PowerConnector>(), true);
                        }
                    }
                    if(m_case && CareerStatus.Get().IsUpgradeActive(PartDesc.AutoConnect)) {
                        m_case.ConnectCables(GameController.Get().GetCableType(), m_case.GetComponentInParent<WorkStation>().m_connectors, true);
                    }
                }
            }
            if(m_part != null && m_part.GetPart().m_type == PartDesc.Type.CASE_PART) {
                m_case.RebuildLEDs(m_component);
                m_case.RebuildSlots(m_component);
                m_case.FixupBlockers(m_component);
            }
            if(m_mGPUBridge) {
                var mb = m_slot.GetComponentInParent<Motherboard>();
                // The bridge is handed to the first GPU slot that holds a component, on the
                // motherboard if there is one, otherwise on the case.
                foreach(var t in mb ? mb.gpuSlots : m_case.gpuSlots) {
                    if(t.GetComponent()) {
                        m_mGPUBridge.transform.parent = t.GetComponent().transform;
                        break;
                    }
                }
            }
            if(m_slot.m_slotType == Slot.SlotType.PCI) {
                var mb = m_slot.GetComponentInParent<Motherboard>();
                foreach(var t in mb ? mb.gpuSlots : m_case.gpuSlots) {
                    if(t.GetComponent()) {
                        t.GetComponent().RefreshRenderables();
                    }
                }
            }
        }
        Object.DestroyImmediate(m_tempStandOffParent);
        if(m_cancelled) {
            ctrl.ForceFastWork = false;
        }
        m_case.UpdateGameStatus();
    }
    /// <summary>
    /// Left empty, so clicking power does nothing while this state runs.
    /// </summary>
    protected override void PowerClicked() {
    }
    public override void Tick() {
        HandleCameraRotation();
        m_updateFn();
    }

    /// <summary>
    /// Checks whether the part fits in its current rotation. It temporarily parents the part at the
    /// slot's home position as a placeholder, turns collisions on, and runs one manual physics
    /// step. It then checks whether the case reports this slot as colliding. It restores everything
    /// afterwards and outlines the part as not removable when it is blocked.
    /// </summary>
    void TestInstallInCurrentOrientation() {
        var pos = m_component.transform.position;
        var parent = m_component.transform.parent;
        m_component.transform.position = m_slot.GetHomePos();
        m_component.transform.parent = m_slot.transform;
        m_slot.RefreshComponent();
        m_component.m_isPlaceholder = true;
        GameController.Get().CollisionsEnabled = m_restoreCollisions;
        // Automatic simulation is paused so that exactly one fixed step runs now, with collisions
        // enabled only for this test.
        Physics.autoSimulation = false;
        Physics.Simulate(Time.fixedDeltaTime);
        Physics.autoSimulation = true;
        GameController.Get().CollisionsEnabled = false;
        m_canInstall = !m_component.GetComponentInParent<Case>().GetComponentsColliding().Contains(m_slot);
        m_case.ClearBlockingHighlight();
        m_component.SetOutline(!m_canInstall, cakeslice.CustomOutline.NOT_REMOVABLE, true);
        m_component.m_isPlaceholder = false;
        m_component.transform.parent = parent;
        m_component.transform.position = pos;
        m_slot.RefreshComponent();
        m_case.ClearDynamicBlockers();
    }

    void OrientComponentStep () {
        
        if(PCBSInput.m_action.IsDown()) {
            m_lastMousePos = m_firstClickPos = InputModule.GetLocalCursorPos();
            m_accept = true;
        }
        var oldDegrees = m_degrees;
        var stop = false;
        if(PCBSInput.m_action.IsHeld()) {
            while(m_degrees < -180) {
                m_degrees += 360;
            }
            while(m_degrees > 180) {
                m_degrees -= 360;
            }

            // Dragging turns the part by half the summed x and y cursor movement. For example,
            // moving 20 right and 10 up subtracts 15 degrees.
            m_degrees -= ((InputModule.GetLocalCursorPos().x - m_lastMousePos.x) + (InputModule.GetLocalCursorPos().y - m_lastMousePos.y)) * .5f;
            m_lastMousePos = InputModule.GetLocalCursorPos();
            if((InputModule.GetLocalCursorPos() - m_firstClickPos).magnitude > Screen.width * .05f) {
                m_accept = false;
            }
        } else {
            while(m_degrees < -180) {
                m_degrees += 360;
            }
            while(m_degrees > 180) {
                m_degrees -= 360;
            }
            // On release, the angle steps 10 degrees per frame toward the nearer of 0 or ±180. For
            // example, 95 moves to 105, then 115, and so on up to 180, while 40 moves to 30 and
            // then down to 0.
            if(Mathf.Abs(m_degrees) > 90) {
                m_degrees = Mathf.MoveTowards(m_degrees, m_degrees > 0 ? 180 : -180, 10);
            } else {
                m_degrees = Mathf.MoveTowards(m_degrees, 0, 10);
            }
            stop = m_degrees == 0 || m_degrees == 180 || m_degrees == -180;
        }
        m_component.transform.localRotation = m_initialOrient;
        m_component.transform.Rotate(m_orient == PartDesc.OrientationOption.Z_180 ? Vector3.forward : Vector3.up, m_degrees);
        if(stop) {
            // The fit is only retested once the angle has just come to rest, not on every frame it
            // stays still.
            if(oldDegrees != m_degrees) {
                TestInstallInCurrentOrientation();
            }
            // The part only proceeds on a click without a drag and only in an orientation that
            // fits. Otherwise the player keeps rotating.
            if(m_accept && m_canInstall) {
                CommonUI.RotationIndicator.SetActive(false);
                CommonUI.RotationIndicator.transform.parent = null;
                m_component.transform.parent = m_parent;
                foreach(var ccs in m_component.GetComponentsInChildren<IInstallingState>()) {
                    ccs.SetInstalling(false);
                }
                m_updateFn = AnimateComponentStep;
                return;
            }
        }
        // A cancel while orienting makes m_dir negative. The part goes back to its parent, the
        // indicator is removed, and the state is left, which runs the uninstall branch of
        // OnStateDestroy.
        if(m_dir < 0) {
            m_component.transform.parent = m_parent;
            CommonUI.RotationIndicator.SetActive(false);
            CommonUI.RotationIndicator.transform.parent = null;
            ctrl.GoToPreviousState();
        }
    }

    /// <summary>
    /// Each frame it first rotates back to zero at 120 degrees per second (four times faster in
    /// auto mode). Then it slides toward home at one unit per second times the movement factor. It
    /// then slides any moved slot and assembly back. Only when everything is in place does it play
    /// the attach sound and move on.
    /// </summary>
    void AnimateComponentStep() {
        var componentPos = m_slot.GetHomePos() + m_positionOffset;
        if(m_slot.RotatingInstall() && Vector3.Distance(m_component.transform.localEulerAngles, Vector3.zero) > .001f) {
            m_component.transform.localEulerAngles = Vector3.MoveTowards(m_component.transform.localEulerAngles, Vector3.zero, 120 * Time.deltaTime * (!m_auto ? s_rotationInstallSpeed : s_rotationAutoSpeedMod));
        } else if(Vector3.Distance(m_component.transform.position, componentPos) > .001f) {
            m_component.transform.position = Vector3.MoveTowards(m_component.transform.position, componentPos, 1 * Time.deltaTime * m_movementInstallSpeed);
        } else {
            m_component.transform.position = componentPos;
            if(m_slot.m_assembly) {
                var slotPos = m_case.transform.TransformPoint(m_slotPositionInCase);
                var slotDone = false;
                if(Vector3.Distance(m_slot.transform.position, slotPos) < .001f) {
                    m_slot.transform.position = slotPos;
                    slotDone = true;
                } else {
                    m_slot.transform.position = Vector3.MoveTowards(m_slot.transform.position, slotPos, 1 * Time.deltaTime * m_movementInstallSpeed);
                }
                m_slot.m_assembly.transform.position = m_slot.transform.TransformPoint(m_assemblyOffset);
                if(!slotDone ) {
                    return;
                }
            }
            if(m_component.m_isMadeOfMetal) {
                SoundPlayer.Get().PlaySoundAtSource(SoundPlayer.Get().m_caseAttachMetalSounds, m_component.transform);
            } else {
                SoundPlayer.Get().PlaySoundAtSource(SoundPlayer.Get().m_caseAttachNonMetalSounds, m_component.transform);
            }
            // Standoffs that are already screwed are attached to the component once it is seated.
            foreach(var standOff in m_doneStandOffs) {
                standOff.transform.parent = m_component.transform;
            }
            if(m_screws.Count > 0) {
                m_updateFn = () => DoScrewsStep(m_screws, m_doneScrews);
            } else {
                StartSecondaryAnimationStep();
            }
        }
    }

    /// <summary>
    /// Mirrors AnimateComponentStep in reverse order. The assembly slides out first, then the part
    /// rotates and slides to the uninstall position. Finally everything is hidden and the standoffs
    /// are unscrewed, or the state ends.
    /// </summary>
    void AnimateOutComponentStep() {
        if(m_slot.m_assembly) {
            var slotPos = m_case.transform.TransformPoint(m_slotTargetInCase);
            if(Vector3.Distance(m_slot.transform.position, slotPos) > .001f) {
                m_slot.transform.position = Vector3.MoveTowards(m_slot.transform.position, slotPos, 1 * Time.deltaTime * (!m_auto ? s_movementInstallSpeed : s_movementAutoSpeedMod));
                m_slot.m_assembly.transform.position = m_slot.transform.TransformPoint(m_assemblyOffset);
                return;
            } 
        }
        var componentPos = m_slot.GetUninstallPosition() + m_positionOffset;
        if(m_slot.RotatingInstall() && Vector3.Distance(m_component.transform.localEulerAngles, m_slot.GetUninstallRotation()) > .001f) {
            m_component.transform.localEulerAngles = Vector3.MoveTowards(m_component.transform.localEulerAngles, m_slot.GetUninstallRotation(), 120 * Time.deltaTime * (!m_auto ? s_rotationInstallSpeed : s_rotationAutoSpeedMod));
        } else if(Vector3.Distance(m_component.transform.position, componentPos) > .001f) {
            m_component.transform.position = Vector3.MoveTowards(m_component.transform.position, componentPos, 1 * Time.deltaTime * (!m_auto ? s_movementInstallSpeed : s_movementAutoSpeedMod));
        } else {
            m_component.transform.position = componentPos;
            m_component.gameObject.SetActive(false);
            if(m_slot.m_assembly) {
                m_slot.m_assembly.SetActive(false);
            }
            if(m_standOffs.Count > 0) {
                StartScrews(m_standOffs, m_doneStandOffs);
            } else {
                ctrl.GoToPreviousState();
            }
        }
    }

    void StartSecondaryAnimationStep() {
        if(m_pump) {
            StartAnimatePump();
        } else {
            StartAnimateBridgeStep();
        }
    }

    void StartAnimateBridgeStep() {
        if(m_mGPUBridge) {
            m_mGPUBridge.gameObject.SetActive(true);
            // The bridge starts at the end it moves away from: the home side when uninstalling,
            // the raised uninstall side when installing.
            m_mGPUBridge.transform.position = (m_dir <= 0 ? m_slot.GetHomePos() : m_slot.GetUninstallPosition()) + m_positionOffset + m_slot.transform.TransformDirection(m_bridgePosition);
        }
        m_updateFn = AnimateBridgeStep;
    }

    /// <summary>
    /// Moves the bridge toward its target. On install, arrival ends the state. On uninstall, the
    /// bridge is hidden and the screws are undone. Without a bridge, it goes straight to that
    /// branch.
    /// </summary>
    void AnimateBridgeStep() {
        Vector3 bridgePos = (m_dir > 0 ? m_slot.GetHomePos() : m_slot.GetUninstallPosition()) + m_positionOffset + m_slot.transform.TransformDirection(m_bridgePosition);
        if(m_mGPUBridge && Vector3.Distance(m_mGPUBridge.transform.position, bridgePos) > .001f) {
            m_mGPUBridge.transform.position = Vector3.MoveTowards(m_mGPUBridge.transform.position, bridgePos, 1 * Time.deltaTime * (m_auto ? s_movementAutoSpeedMod : s_movementInstallSpeed));
        } else if(m_dir <= 0) {
            if(m_mGPUBridge) {
                m_mGPUBridge.transform.position = bridgePos;
                m_mGPUBridge.gameObject.SetActive(false);
            }
            StartScrews(m_screws, m_doneScrews);
        } else {
            ctrl.GoToPreviousState();
        }
    }

    void StartAnimatePump() {
        m_updateFn = AnimatePumpStep;
    }
    void AnimatePumpStep() {
        var goal = m_dir > 0 ? m_pumpHomePos : m_pumpUninstallPos;
        if(m_pump && Vector3.Distance(m_pump.transform.localPosition, goal) > .001f) {
            // The step is scaled by the pump's world x scale, because it moves in local space.
            m_pump.transform.localPosition = Vector3.MoveTowards(m_pump.transform.localPosition, goal, m_pump.transform.lossyScale.x * 1 * Time.deltaTime * (!m_auto ? s_movementInstallSpeed : s_movementAutoSpeedMod));
        } else {
            if(m_pump) {
                m_pump.transform.localPosition = goal;
            }
            if(m_dir <= 0) {
                StartScrews(m_screws, m_doneScrews);
            } else {
                ctrl.GoToPreviousState();
            }
        }
    }

    /// <summary>
    /// Prepares each screw for the current direction, shows it, and resets the one-click list.
    /// DoScrewsStep then works through from, moving finished screws to to.
    /// </summary>
    void StartScrews(List<Screw> from, List<Screw> to) {
        m_lastHighlit = false;
        foreach(var screw in from) {
            if(m_dir > 0) {
                screw.StartInstall();
            } else {
                screw.StartUninstall();
            }
            screw.gameObject.SetActive(true);
            screw.SetOutline(cakeslice.CustomOutline.NOT_REMOVABLE);
        }
        m_autoScrews.Clear();
        m_updateFn = () => DoScrewsStep(from, to);
    }

    void DoScrewsStep(List<Screw> from, List<Screw> to) {
        // In automatic mode, only the first pending screw turns each frame, at four times the
        // rate. Tighten returns true when that screw has finished.
        if((m_auto && from != m_standOffs) || (m_autoStandoff && from == m_standOffs)) {
            if(from.Count > 0) {
                var screw = from[0];
                screw.SetOutline(cakeslice.CustomOutline.REMOVABLE);
                if(screw.Tighten(Time.deltaTime * m_dir * s_rotationAutoSpeedMod)) {
                    from.Remove(screw);
                    to.Add(screw);
                    screw.SetOutline(cakeslice.CustomOutline.OFF);
                }
            }
        } else {
            // Screws started with the one-click upgrade keep turning at four times the rate
            // without being held.
            foreach(var screw in m_autoScrews) {
                if(from.Contains(screw)) {
                    screw.SetOutline(cakeslice.CustomOutline.REMOVABLE);
                    if(screw.Tighten(Time.deltaTime * m_dir * s_rotationAutoSpeedMod)) {
                        from.Remove(screw);
                        to.Add(screw);
                        screw.SetOutline(cakeslice.CustomOutline.OFF);
                    }
                }
            }
            var ray = Camera.main.ScreenPointToRay(InputModule.GetLocalCursorPos());
            Screw highlight = null;
            foreach(var screw in from) {
                // Only the first screw within 0.017 of the cursor ray is handled. The break right
                // after it also keeps the Remove from disturbing the loop over from.
                if(UnityExt.TestSphere(ray, screw.transform.position, s_screwTouchTolerance)) {
                    if(PCBSInput.m_action.IsHeld() && m_oneClickScrew && !m_autoScrews.Contains(screw)) {
                        m_autoScrews.Add(screw);
                    }
                    if(PCBSInput.m_action.IsHeld() && screw.Tighten(Time.deltaTime * m_dir)) {
                        from.Remove(screw);
                        to.Add(screw);
                        screw.SetOutline(cakeslice.CustomOutline.OFF);
                    } else {
                        highlight = screw;
                    }
                    break;
                }
            }
            // In hard mode, screws that are not highlighted lose their outline, so only the one
            // under the cursor is marked.
            var notRemovableOutline = CareerStatus.IsHardMode() ? cakeslice.CustomOutline.OFF : cakeslice.CustomOutline.NOT_REMOVABLE;
            foreach(var screw in from) {
                screw.SetOutline(highlight == screw ? cakeslice.CustomOutline.REMOVABLE : notRemovableOutline);
            }

            if(!WorkshopController.Get()) {
                string interaction;
                if(from == m_standOffs) {
                    interaction = m_dir > 0 ? ScriptLocalization.InWorldActions.SCREW_STANDOFFS : ScriptLocalization.InWorldActions.UNSCREW_STANDOFFS;
                } else {
                    interaction = m_dir > 0 ? ScriptLocalization.InWorldActions.SCREW : ScriptLocalization.InWorldActions.UNSCREW;
                }
                // The prompt is only updated when highlighting starts or stops, not every frame.
                if(m_lastHighlit != (highlight != null)) {
                    SetInteractions(!highlight ? null : new WorldInteraction(interaction, WorldInteraction.Control.HOLD_DEFAULT, () => { }), false);
                }
                m_lastHighlit = highlight != null;
            }
        }
        // An empty list means a stage is done. When uninstalling, a visible component means the
        // screws are out, so it slides away; a hidden one means the standoffs are out, so the
        // state ends. When installing, an empty m_screws means the screws are done; otherwise the
        // standoffs just finished and the part is brought in.
        if(from.Count == 0) {
            HBPCCheckList.MarkDone(from == m_standOffs ? HBPCCheckList.ItemType.STAND_OFF : HBPCCheckList.ItemType.SCREW);
            if(m_dir < 0) {
                if(m_component && m_component.gameObject.activeInHierarchy) {
                    StartUninstallComponent();
                } else {
                    ctrl.GoToPreviousState();
                }
            } else {
                if(m_screws.Count == 0) {
                    StartSecondaryAnimationStep();
                } else {
                    StartInstallComponent();
                }
            }
        }
    }
}
