/*
 * What the current game state is, as reported by State.GetState().
 */
namespace PCBS
{
    public enum GameState
    {
        UI,
        WalkingState,
        LookoutState,
        LookingAtMonitorState,
        WorkingOnComputerStateBase,
        InstallingPartState,
        DLC_UI_Onboarding,
        DLC_ArenaState,
        DLC_UsingPhoneState,
        DLC2_UsingPrinterState,
        DLC2_MothershipCustomisationState,
        DLC2_MothershipManifestState,
    }
}
