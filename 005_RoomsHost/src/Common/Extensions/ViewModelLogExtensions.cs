using DranoNex;

namespace RoomsHost.Common.Extensions;

/// <summary>
/// One-line descriptions of the native view models for log lines, with the names masked.
/// </summary>
public static class ViewModelLogExtensions
{
    /// <summary>
    /// For example "<1234>,ModelId=16778240,Name=J**n,IsMe=False".
    /// </summary>
    public static string GetLogInfo(this IParticipantViewModel participant)
    {
        if (participant == null)
        {
            return "null";
        }
        return $"<{participant.GetHashCode()}>,ModelId={participant.getModelId()},Name={participant.getName().SensitiveDesensitization()},IsMe={participant.isMe()}";
    }

    /// <summary>
    /// The view port's hash and the participant it shows, e.g. "<5678>,Participant=(<1234>,...)".
    /// </summary>
    public static string GetLogInfo(this IViewPortViewModel viewPort)
    {
        if (viewPort == null)
        {
            return "null";
        }
        return $"<{viewPort.GetHashCode()}>,Participant=({viewPort.getViewPortParticiant().GetLogInfo()})";
    }
}
