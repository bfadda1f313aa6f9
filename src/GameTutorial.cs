/*
 * The career's tutorial steps that the career ticks off once done.
 */
public enum GameTutorial
{
	COLLECT_DELIVERY
}
