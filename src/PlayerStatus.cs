/*
 * The player's money as shown on screen: PlayerStatus.ToString(cash) gives "$1,234" ("-$50" when in debt).
 */
using System.Globalization;

public static class PlayerStatus
{
    public static string ToString(int cash)
    {
        return cash.ToString("$#,0;-$#,0", CultureInfo.InvariantCulture);
    }
}
