/*
 * Whether a part fits a saved computer.
 */
public enum Compatibility
{
	COMPATIBLE,
	WONT_FIT
}
