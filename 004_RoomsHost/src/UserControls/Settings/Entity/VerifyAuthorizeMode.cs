/*
 * Defines the verification mode, which can be none, network, passcode or both together, and the
 * content kinds that a settings tab item can hold.
 */
namespace RoomsHost.UserControls.Settings.Entity
{
    public enum VerifyAuthorityMode
    {
        None,
        Network,
        Passcode,
        NetworkAndPasscode
    }

    public enum SettingsTabItemContentType
    {
        Toggle,
        ToggleWithDesc,
        Button,
        LinkButton,
        AppVersionInfo,
        TouchButton,
        BasicDeviceConfig,
        SpeakerDeviceConfig,
        MicDeviceConfig,
    }
}
