namespace RoomsHost.Common.Enums;

/// <summary>
/// Record exit type to reg and windows event for support to trouble shotting.
/// </summary>
public enum ExitType
{
    /// <summary>
    /// Declaration order sets the values; append new reasons at the end.
    /// </summary>
    None,
    Reboot_Debug_Panel,
    Reboot_SW_Remote,
    Reboot_SW_Schedule,
    Update_SW_Remote,
    Update_SW_Schedule,
    Update_Manaully,
    Update_Force,
    System_End_Session,
    /// <summary>
    /// includs from debug panel logout and sign out app, kill by task manager.
    /// </summary>
    Manually,
    CLRRuntime,
    // Names used by 004 (new members first, then names for existing values).
    ApplicationExit,
    CloseAllWindows,
    CurrentUserSignoutFromLDAP,
    HostCurrentUserSignout,
    HostOSRestart,
    HostRestart,
    HostShutdown,
    HostSignOutAndForceReboot,
    HostSleep,
    MetricsHome,
    Normal,
    SelectRoomConfirmSignout,
    UserSettings,
    CloseByQueryEndSession = System_End_Session,
    ClrRuntimeEixt = CLRRuntime,
    DebugPanelMockRestart = Reboot_Debug_Panel,
    ForceUpgrade = Update_Force,
    InAppManualUpdate = Update_Manaully,
    ManualExit = Manually,
    SetUpWizardManualRestart = Reboot_SW_Remote,
    SetUpWizardManualUpdate = Update_SW_Remote,
    SetUpWizardScheduleRestart = Reboot_SW_Schedule,
    SetUpWizardScheduleUpdate = Update_SW_Schedule,
    SystemEndSessionExit = System_End_Session,
    Unknown = None,
}
