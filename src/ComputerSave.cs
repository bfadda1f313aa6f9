/*
 * The saved state of one computer, as far as part compatibility needs it: the case it is built in.
 */
public class ComputerSave
{
	public PartInstance caseID;
}
