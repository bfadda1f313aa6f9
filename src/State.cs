/*
 * One game state on the GameController's stack: entered when it becomes current, left when
 * another goes on top or it is popped, destroyed when popped, ticked every frame while current.
 */
using PCBS;

public abstract class State
{
    protected GameController ctrl = GameController.Get();

    public abstract GameState GetState();

    // True when the state dealt with the back input itself; false lets the controller pop it.
    public virtual bool HandleExit()
    {
        return false;
    }

    // An overlay goes on top without the state below being left.
    public virtual bool IsOverlayState()
    {
        return false;
    }

    public virtual void OnStateEnter()
    {
    }

    public virtual void OnStateExit()
    {
    }

    public virtual void OnStateDestroy()
    {
    }

    public virtual void Tick()
    {
    }
}
