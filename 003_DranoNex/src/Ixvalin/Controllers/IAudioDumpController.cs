using System.Runtime.InteropServices;

namespace Ixvalin.Controllers;

/// <summary>
/// Audio dump controller. Its settings are kept separately for each meeting type.
/// </summary>
public interface IAudioDumpController : IModel
{
    void initialize();
    void clean();
    void setDelegate(IAudioDumpControllerDelegate @delegate);

    void setAudioDumpEnable(ERseMeetingType meetingType, [MarshalAs(UnmanagedType.U1)] bool isEnable);
    /// <summary>
    /// Time at which dumping was enabled for the given meeting type.
    /// </summary>
    long getAudioDumpEnableTimestamp(ERseMeetingType meetingType);
    string getAudioDumpSavePath();
    string getAudioDumpFileKeywords();
}
