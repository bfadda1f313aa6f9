/*
 * The IT-support easy-mode choices made on a new game: the final pop-up shown, the starting cash
 * injection and the legacy tutorial.
 */
public class ITSupportEasyModeSettings
{
    public bool EverShownNewGameFinalPopUp { get; set; }
    public bool CashInjection { get; set; }
    public bool ShowLegacyTutorial { get; set; }
}
