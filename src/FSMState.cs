/// <summary>
/// Base for one FSMSystem state: its ID, a per-frame Update and optional enter and leave hooks.
/// </summary>
public abstract class FSMState
{
    protected StateID stateID;

    public abstract void Update();
    
    public StateID ID { get { return stateID; } }

    public virtual void DoBeforeEntering()
    {
    }

    public virtual void DoBeforeLeaving()
    {
    }
}
