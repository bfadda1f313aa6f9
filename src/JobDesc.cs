/*
 * A job's description entry (EsportsJob.GetDesc()), named by its id.
 */
public class JobDesc
{
    public string m_id;
}
