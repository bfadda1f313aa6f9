/*
 * What a job is for (EsportsJob.Target): the id of its target, such as a team's PC.
 */
public class JobTarget
{
    public string ID { get; private set; }

    public JobTarget(string _id)
    {
        ID = _id;
    }
}
