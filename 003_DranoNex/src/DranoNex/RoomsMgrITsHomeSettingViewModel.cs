namespace DranoNex;

/// <summary>
/// Receives settings screen events: passcode checks, lock prompts, toggles and network state.
/// </summary>
public interface ITsHomeSettingViewModelSink
{
    /// <summary>
    /// verify passcode result callback
    /// </summary>
    /// <param name="isSuccess">If the result is successful</param>
    void onVerifyPasscodeResult(bool isSuccess, string token);

    /// <summary>
    /// Display lock time tips.
    /// </summary>
    void onShowLockAlert();

    /// <summary>
    /// Shows a short toast message about the lock.
    /// </summary>
    void onShowLockToast();
    /// <summary>
    /// update welcome prompt
    /// </summary>
    void onUpdateWelcomePrompt(bool isOn);
    /// <summary>
    /// update smart qr join
    /// </summary>
    void onUpdateSmartQrJoin(bool isOn);

    /// <summary>
    /// Network availability changed; getNetworkStatus returns the current value.
    /// </summary>
    void onNetworkUpdate(bool isAvaiable);
}

/// <summary>
/// Settings screen view model with passcode gating, lock timer and welcome and QR join toggles.
/// </summary>
public interface ITsHomeSettingViewModelNative
{
    /// <summary>
    /// The view model init
    /// </summary>
    void init();

    /// <summary>
    /// The view model cleanup
    /// </summary>
    void clean();

    /// <summary>
    /// Adds a sink that will be notified of the corresponding events.
    /// </summary>
    /// <param name="sink">The sink</param>
    void addSink(ITsHomeSettingViewModelSink sink);

    /// <summary>
    /// Remove a sink that has previously been added by calling AddSink.
    /// If the sink is not currently added then calling this function has no effect.
    /// </summary>
    /// <param name="sink">The sink.</param>
    void removeSink(ITsHomeSettingViewModelSink sink);

    /// <summary>
    /// Log out meeting.
    /// </summary>
    void logOut();

    /// <summary>
    /// Set welcome prompt.
    /// </summary>
    void setWelcomePrompt(bool ison);
    /// <summary>
    /// Get welcome prompt state.
    /// </summary>
    bool getWelcomePrompt();

    /// <summary>
    /// Set smart qr join.
    /// </summary>
    void setSmartQrJoinEnabled(bool ison);
    /// <summary>
    /// Get smart qr join state.
    /// </summary>
    bool isSmartQrJoinEnabled();

    /// <summary>
    /// Whether verifypasscode is required.
    /// </summary>
    bool isShouldPassCode();

    /// <summary>
    /// verify passcode
    /// </summary>
    void verifyPassCode(string code, string token);

    /// <summary>
    /// Reset passcode lock timer
    /// </summary>
    void resetPassCodeLockTimer();

    //platform ios,android must Included.
    void disposeLockTimer();

    /// <summary>
    /// Current network availability, also pushed through onNetworkUpdate.
    /// </summary>
    bool getNetworkStatus();
}
