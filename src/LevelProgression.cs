/*
 * The career's kudos ladder: level L (from 0) begins at 500 x L x (L + 1) kudos, so each level
 * takes 1000 kudos more than the one before. Parts unlock a given percent of the way through a level.
 */
using System;

public static class LevelProgression
{
	private static int GetKudosForLevel(int level)
	{
		return 500 * level * (level + 1);
	}

	/// <summary>
	/// The kudos at which part id unlocks, value being the percent through its level. A percent
	/// outside 0-100 or a negative level is reported and clamped.
	/// </summary>
	public static int GetPercentThroughLevel(GetString errorStack, string id, int level, string value)
	{
		int percent = HTMLTableReader.GetIntFromString(errorStack, value);
		if (level < 0 || percent < 0 || percent > 100)
		{
			HTMLTableReader.Report(errorStack, id + " unlocks " + percent + "% through level " + level);
			level = Math.Max(level, 0);
			percent = Math.Clamp(percent, 0, 100);
		}
		int start = GetKudosForLevel(level);
		return start + (GetKudosForLevel(level + 1) - start) * percent / 100;
	}
}
