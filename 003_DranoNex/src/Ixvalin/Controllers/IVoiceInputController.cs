using System.Runtime.InteropServices;

namespace Ixvalin.Controllers;
/// <summary>
/// Controller interface for Voice Input management.
/// </summary>
public partial interface IVoiceInputController : IModel
{
    /// <summary>
    /// maxDurationSeconds caps the recording length; an empty primaryLanguageCode means listening
    /// falls back to English.
    /// </summary>
    public delegate void OnVoiceRecordingRequestedDelegate(Int32 maxDurationSeconds, String primaryLanguageCode);
    /// <summary>
    /// No arguments; stop whatever recording is in progress, because no session id is carried.
    /// </summary>
    public delegate void OnVoiceRecordingStopRequestedDelegate();
    /// <summary>
    /// Raised when voice recording is requested to start.
    ///
    /// This event is triggered when the backend/Kangaroo requests voice recording to begin.
    /// Client should start recording in response to this event and report state updates promptly.
    /// The client can start countdown when report recording state.
    /// 
    /// Developer should pass the default listening language(primaryLanguageCode) to Kangaroo,
    /// if the value is empty string, then set the default listening language to english.
    /// </summary>
    event OnVoiceRecordingRequestedDelegate? OnVoiceRecordingRequested;

    /// <summary>
    /// Raised when voice recording is requested to stop.
    ///
    /// This event is triggered when the backend/Kangaroo requests voice recording to stop.
    /// Client should stop recording immediately in response to this event.
    /// The client has to stop countdown immediately.
    /// </summary>
    event OnVoiceRecordingStopRequestedDelegate? OnVoiceRecordingStopRequested;

    /// <summary>
    /// Pairs with clean; recording requests are raised only between the two.
    /// </summary>
    void initialize();
    void clean();
    /// <summary>
    /// Pass null to detach the current delegate.
    /// </summary>
    void setDelegate(IVoiceInputControllerDelegate? @delegate);

    /// <summary>
    /// Update the recording state.
    /// Should notify backend when recording state changes.
    /// </summary>
    /// <param name="recording">True if recording has started, false if recording has stopped.</param>
    void notifyRecordingState([MarshalAs(UnmanagedType.U1)] Boolean recording);

    /// <summary>
    /// Update transcription text.
    /// Can be called multiple times with partial results and once with final result.
    /// </summary>
    /// <param name="text">The transcribed text.</param>
    /// <param name="isFinal">True if this is the final transcription result.</param>
    /// <param name="confidence">Confidence level of the transcription.</param>
    void notifyTranscriptionUpdate(String? text, [MarshalAs(UnmanagedType.U1)] Boolean isFinal, Single confidence);

    /// <summary>
    /// Report an error that occurred during voice recording.
    /// </summary>
    /// <param name="error">The voice input error code.</param>
    /// <param name="message">Optional error message with details.</param>
    void notifyError(EVoiceInputError error, String? message);

    /// <summary>
    /// Get the API key configured for UTR2 cloud service.
    /// This returns the value set via Ixvalin_SettingAccess.UTR.SetApiKey().
    /// </summary>
    /// <returns>API key string, or null if not set.</returns>
    String? getApiKey();
}
