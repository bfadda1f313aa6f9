/*
 * A job of the esports story: its id in the career's job list, its target (such as a team's PC) and its
 * description entry.
 */
public class EsportsJob : Job
{
    int m_id;
    JobDesc m_desc;

    public JobTarget Target { get; private set; }

    public EsportsJob(int _id, JobTarget _target, JobDesc _desc)
    {
        m_id = _id;
        Target = _target;
        m_desc = _desc;
    }

    public int GetId()
    {
        return m_id;
    }

    public JobDesc GetDesc()
    {
        return m_desc;
    }
}
