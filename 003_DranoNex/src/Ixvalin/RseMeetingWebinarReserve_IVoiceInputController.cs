/*
 * Declares the controller end of voice input. It is told the recording state, transcription text
 * with a final flag and a float confidence, and errors, and it exposes an API key. Its delegate
 * receives recording requests, carrying a maximum duration in seconds and a language code, and
 * stop requests.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Ixvalin;

public interface IVoiceInputController
{
    void initialize();
    void clean();
    void setDelegate(IVoiceInputControllerDelegate @delegate);
    void notifyRecordingState([MarshalAs(UnmanagedType.U1)] bool recording);
    void notifyTranscriptionUpdate(string text, [MarshalAs(UnmanagedType.U1)] bool isFinal, float confidence);
    void notifyError(EVoiceInputError error, string message);
    string getApiKey();
}

public interface IVoiceInputControllerDelegate
{
    void onVoiceRecordingRequested(int maxDurationSeconds, string primaryLanguageCode);
    void onVoiceRecordingStopRequested();
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
internal struct IVoiceInputControllerDelegateCsCppImpl
{
    private long nativeHandle;
}
