namespace RoomsHost.Common.Enums;

public enum MockAutoTestCommand
{
    /// <summary>
    /// None is 0, meaning no command.
    /// </summary>
    None,
    NavigateToEnterAccountView,
    NavigateToEnterActivationCodeView,
    PrintLogAboutVideoResolution,
    ShowDebugPanel,
    EnterAutoTestMode,
    ExcuteGCCollect,
    ExcuteDisposeRenderPools,
    // Names used by 004 (new members first, then names for existing values).
    PluginAccount = NavigateToEnterAccountView,
    PluginActivationCode = NavigateToEnterActivationCodeView,
    PrintVideoResolution = PrintLogAboutVideoResolution,
}
