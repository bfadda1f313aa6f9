/*
 * Fixed numbers of the career rules.
 */
public static class CareerConstants
{
	// Share of the business the player must own to rename it.
	public static float s_sharesToChangeName = 0.5f;
}
