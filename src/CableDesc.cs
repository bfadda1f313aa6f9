/*
 * How a cable runs from one connector id to another: the plug prefabs at its ends (loaded from
 * their Resources paths by PartsDatabase.ChooseCableDesc) and how stiffly it leaves each end.
 */
public class CableDesc
{
    public string m_startId;
    public string m_endId;
    public string m_startPlug;
    public string m_endPlug;
    public Plug m_start;
    public Plug m_end;
    public float m_startRigidity;
    public float m_endRigidity;
}
