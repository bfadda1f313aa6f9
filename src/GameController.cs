/*
 * The scene's root of play: the game mode, the lights, the collision flag, what the player works
 * on, and the stack of game states. Awake puts the walking state at the bottom; each frame the
 * back input is offered to the current state (popping it unless it handles it), then it ticks.
 */
using System.Collections.Generic;
using UnityEngine;
using PCBS;

public class GameController : MonoBehaviour
{
    public static GameController instance;

    public GameMode m_gameMode;
    public PartInstance selectedItem;
    // The cable style chosen for new connections (null: each part's own).
    public string m_cableType;

    private Stack<State> m_states = new Stack<State>();
    private List<GameObject> m_ui = new List<GameObject>();
    private bool m_lightsOn = true;

    public bool IsLightsOn
    {
        get { return m_lightsOn; }
    }

    public bool CollisionsEnabled { get; set; } = true;
    public bool ForceFastWork { get; set; }
    public ComponentPC LastComponentInstalled { get; set; }
    public ComponentPC NextComponentToUninstall { get; set; }
    public Stack<Slot> UninstalledSlots { get; } = new Stack<Slot>();

    public static GameController Get()
    {
        return instance;
    }

    public static bool IsEsportsDLC()
    {
        return instance && instance.m_gameMode == GameMode.DLC_ESPORTS;
    }

    public static bool IsITSupportDLC()
    {
        return instance && instance.m_gameMode == GameMode.DLC_ITSUPPORT;
    }

    public static bool IsElraTorDLC()
    {
        return IsEsportsDLC() || IsITSupportDLC();
    }

    void Awake()
    {
        instance = this;
        // A new scene starts with no input press already used up.
        foreach (InputBase input in PCBSInput.m_inputs)
            input.m_consumedFrame = -1;
        SetCurrentState(new WalkingState());
    }

    void Update()
    {
        State state = m_states.Peek();
        if (PCBSInput.m_exit.ConsumeDown() && !state.HandleExit())
        {
            GoToPreviousState();
            return;
        }
        state.Tick();
    }

    public void ToggleLights()
    {
        m_lightsOn = !m_lightsOn;
    }

    public void AddUI(GameObject ui)
    {
        m_ui.Add(ui);
    }

    public void SetCurrentState(State state)
    {
        if (m_states.Count > 0 && !state.IsOverlayState())
            m_states.Peek().OnStateExit();
        m_states.Push(state);
        state.OnStateEnter();
    }

    // The walking state at the bottom is never popped.
    public void GoToPreviousState()
    {
        if (m_states.Count < 2)
            return;
        State state = m_states.Pop();
        state.OnStateExit();
        state.OnStateDestroy();
        if (!state.IsOverlayState())
            m_states.Peek().OnStateEnter();
    }

    public void ForceGoBackExternal()
    {
        GoToPreviousState();
    }

    public GameState GetCurrentGameState()
    {
        return m_states.Peek().GetState();
    }

    public object GetCableType()
    {
        return m_cableType;
    }

    public State GetCurrentStateForOneSpecificInstanceWhereINeedItDontUseThisGenerically()
    {
        return m_states.Peek();
    }
}
