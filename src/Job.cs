/*
 * A job in the career's job list; each story's jobs derive from it.
 */
public class Job
{
}
