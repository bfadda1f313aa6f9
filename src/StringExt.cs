/*
 * String helpers: localizing a term ("Menu/FreeBuild".Localized()) and formatting sizes, speeds, money
 * and shares for display.
 */
using System;
using I2.Loc;

public static class StringExt
{
    // Where the term has no translation, true gives the term itself and false an empty string.
    public static string Localized(this string term, bool b = true)
    {
        string text = LocalizationManager.GetTranslation(term);
        return text ?? (b ? term : "");
    }

    public static string ToPercentage(float value)
    {
        return (int)Math.Round(value * 100) + "%";
    }

    public static string ToGB(int sizeGb)
    {
        return sizeGb >= 1024 && sizeGb % 1024 == 0 ? sizeGb / 1024 + "TB" : sizeGb + "GB";
    }

    public static string ToHZ(int speedMhz)
    {
        return speedMhz + "MHz";
    }

    public static string ToCash(int amount)
    {
        return PlayerStatus.ToString(amount);
    }
}
