/*
 * Declares a voice input connector that checks availability, starts input for a primary language
 * code, stops it and reports its state. A matching delegate receives state changes, transcription
 * updates and completions, errors with messages, and remaining-time updates.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Ixvalin;

public interface IVoiceInputConnector
{
    void initialize();
    void clean();
    void setDelegate(IVoiceInputConnectorDelegate @delegate);
    XVoiceAvailability checkAvailability();
    void startVoiceInput(string primaryLanguageCode);
    void stopVoiceInput();
    EVoiceInputState getState();
    /// <summary>
    /// Returns the remaining time as an int; the delegate's matching update names its int seconds.
    /// </summary>
    int getRemainingTime();
}

public interface IVoiceInputConnectorDelegate
{
    void onStateChanged(EVoiceInputState state);
    void onTranscriptionUpdate(string text);
    void onTranscriptionComplete(string text);
    void onError(EVoiceInputError error, string message);
    void onRemainingTimeUpdate(int seconds);
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
internal struct IVoiceInputConnectorDelegateCsCppImpl
{
    private long nativeHandle;
}
