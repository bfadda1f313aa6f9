/*
 * Identifies a seasonal decoration set; None is the plain workshop.
 */
namespace PCBS
{
	public enum DecorationID
	{
		None,
		Christmas,
		Halloween
	}
}
