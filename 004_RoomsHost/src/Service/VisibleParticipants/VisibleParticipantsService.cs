using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Text;
using RoomsHost.Common.Enums;
using RoomsHost.Common.Models;
using RoomsHost.Service.Base;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.Windows;

namespace RoomsHost.Service.VisibleParticipants;

/// <summary>
/// Global singleton service that tracks visible participants per display.
/// Uses ConcurrentDictionary for thread-safety and ImmutableHashSet for immutable data segments.
/// </summary>
public sealed class VisibleParticipantsService : ServiceBase
{
    // [UML] +Instance
    private static readonly Lazy<VisibleParticipantsService> _lazy = new(() => new VisibleParticipantsService());
    // [UML] +Instance
    public static VisibleParticipantsService Instance => _lazy.Value;

    // [UML] - _highlightSpeaker
    private DranoNex.IParticipantViewModel? _highlightSpeaker;
// [UML] +HighlightSpeaker
    public DranoNex.IParticipantViewModel? HighlightSpeaker
    {
        get => _highlightSpeaker;
        set
        {
            if ((_highlightSpeaker?.getModelId()) != (value?.getModelId()))
            {
                _highlightSpeaker = value;
                LogInfo($"[VisibleParticipantsService] HighlightSpeaker changed to modelId={value?.getModelId()}");
                OnHighlightSpeakerChanged?.Invoke(value);
            }
        }
    }

    // [UML] +OnParticipantsChanged
    public event EventHandler<ParticipantsChangedEventArgs>? OnParticipantsChanged;

    // [UML] +OnNotifyReport
    public event EventHandler<TransEntity<string>>? OnNotifyReport;

    // [UML] +OnHighlightSpeakerChanged
    public event Action<DranoNex.IParticipantViewModel>? OnHighlightSpeakerChanged;

    // Dual-index store: (deviceId, segmentType) -> SegmentData with immutable participant list
    // [UML] -_store
    private readonly ConcurrentDictionary<SegmentKey, SegmentData> _store = new();

    // [UML] -_displayViewTypes
    private readonly ConcurrentDictionary<string, DisplayViewType> _displayViewTypes = new(StringComparer.OrdinalIgnoreCase);

    // Mapping of DisplayViewType to required ViewCompleteRule
    // [UML] -ViewCompleteRules
    private static readonly Dictionary<DisplayViewType, Func<HashSet<VisibleSegmentType>, bool>> ViewCompleteRules = new()
    {
        [DisplayViewType.Gallery] = segments => segments.Contains(VisibleSegmentType.GalleryAll),
        [DisplayViewType.Filmstrip] = segments =>
            segments.Contains(VisibleSegmentType.FilmstripBar) &&
            (segments.Contains(VisibleSegmentType.Main) || segments.Contains(VisibleSegmentType.SharingMain)),
        [DisplayViewType.ContentOnly] = segments => segments.Contains(VisibleSegmentType.SharingMain),
        [DisplayViewType.ActiveSpeaker] = segments => segments.Contains(VisibleSegmentType.Main),
    };

    // Special participant model ID used to mark sharing-only view (report -99999 when no participants available)
    // [UML] -SharingParticipantModelId
    private const long SharingParticipantModelId = -99999L;

    /// <summary>
    /// Private constructor to enforce singleton pattern.
    /// </summary>
    // [UML] -VisibleParticipantsService()
    private VisibleParticipantsService()
    {
    }

    /// <summary>
    /// Atomically updates the entire visible participant array for a display segment.
    /// Replaces the previous array completely using a new ImmutableHashSet.
    /// </summary>
    /// <param name="deviceId">Unique identifier for the display device.</param>
    /// <param name="viewType">Current view layout mode for the display.</param>
    /// <param name="segmentType">Type of panel segment (Main, FilmstripBar, GalleryAll, etc.).</param>
    /// <param name="modelIds">Array of participant model IDs currently visible.</param>
    // [UML] +UpdateVisibleParticipants(String, DisplayViewType, VisibleSegmentType, IEnumerable<Int64>)
    public void UpdateVisibleParticipants(
        string deviceId,
        DisplayViewType viewType,
        VisibleSegmentType segmentType,
        IEnumerable<long> modelIds)
    {
        if (string.IsNullOrWhiteSpace(deviceId))
        {
            LogInfo("[VisibleParticipantsService] UpdateVisibleParticipants called with empty deviceId, ignoring.");
            return;
        }

        // Atomically update the display view type
        _displayViewTypes.AddOrUpdate(deviceId, viewType, (_, _) => viewType);

        // Create a new key for this segment
        var key = new SegmentKey(deviceId, segmentType);

        // Replace the entire segment data with a new immutable HashSet
        var data = new SegmentData
        {
            ParticipantModelIds = modelIds?.Where(id => id != 0).ToImmutableHashSet() ?? ImmutableHashSet<long>.Empty,
            LastUpdated = DateTime.UtcNow,
        };

        // Each update replaces the whole segment, so passing an empty or null list empties it
        // rather than merging. Id 0 is always dropped, so a list of only zeros leaves the segment
        // empty, and an empty segment does not count towards completeness.
        _store.AddOrUpdate(key, data, (_, _) => data);

        LogInfo($"[VisibleParticipantsUpdate] deviceId={deviceId}; viewType={viewType}; segmentType={segmentType}; participantCount={data.ParticipantModelIds.Count}; participantIds=[{string.Join(",", data.ParticipantModelIds.Select(FormatParticipantId))}]");

        // In filmstrip view, Main and SharingMain replace each other.
        if (viewType == DisplayViewType.Filmstrip)
        {
            // Only in Filmstrip view do Main and SharingMain exclude each other, because the
            // Filmstrip rule accepts either one beside FilmstripBar. Removing the other key stops
            // a stale segment from keeping the view complete after the layout switches. In other
            // view types both keys can remain stored together.
            if (segmentType == VisibleSegmentType.Main)
            {
                var sharingKey = new SegmentKey(deviceId, VisibleSegmentType.SharingMain);
                if (_store.TryRemove(sharingKey, out _))
                {
                    LogInfo($"[VisibleParticipantsUpdate] deviceId={deviceId}; removedSegment=SharingMain; reason=Main updated");
                }
            }
            else if (segmentType == VisibleSegmentType.SharingMain)
            {
                var mainKey = new SegmentKey(deviceId, VisibleSegmentType.Main);
                if (_store.TryRemove(mainKey, out _))
                {
                    LogInfo($"[VisibleParticipantsUpdate] deviceId={deviceId}; removedSegment=Main; reason=SharingMain updated");
                }
            }
        }

        // Notify subscribers of changes
        if (IsViewComplete(deviceId))
        {
            // The event carries only the segment just written, not the whole display, and fires
            // only while the display's rule holds. For example, in Filmstrip an update of
            // FilmstripBar alone raises nothing until Main or SharingMain is also populated. Once
            // the view is complete, every later update of any segment raises it again.
            OnParticipantsChanged?.Invoke(this, ParticipantsChangedEventArgs.CreateUpdate(deviceId, data));
            LogInfo($"[VisibleParticipantsComplete] deviceId={deviceId}; viewType={viewType}; segmentType={segmentType}; action=OnParticipantsChanged fired");
        }

        // GetDebugInfo calls IsViewComplete for every registered display, so each update writes
        // extra completeness log lines as well.
        LogInfo(GetDebugInfo() + "");
    }

    /// <summary>
    /// Registers a request to report "sharing content" back to the backend.
    /// </summary>
    /// <param name="logTransInfo">For logging, marking the thread and tracert across threads.</param>
    /// <param name="deviceId">The target display identifier.</param>
    /// <param name="displayViewType">The current view layout type for the display.</param>
    // [UML] +ReportSharingParticipant(LogTransInfo, String, DisplayViewType)
    public void ReportSharingParticipant(LogTransInfo logTransInfo, string deviceId, DisplayViewType displayViewType)
    {
        var reportTransInfo = new LogTransInfo(logTransInfo);
        LogInfo($"Start, deviceId:{deviceId}, displayViewType:{displayViewType}", reportTransInfo);

        // The sharing marker goes through the normal update path, so it also removes Main in
        // Filmstrip view and can make a ContentOnly or Filmstrip display complete. Its id is
        // nonzero, so the zero filter keeps it.
        UpdateVisibleParticipants(
            deviceId,
            displayViewType,
            VisibleSegmentType.SharingMain,
            new[] { SharingParticipantModelId });

        LogInfo($"[VisibleParticipantsService] Reported sharing content marker ({SharingParticipantModelId}) for {deviceId}", reportTransInfo);
        LogInfo($"End, deviceId:{deviceId}, displayViewType:{displayViewType}", reportTransInfo);
    }


    /// <summary>
    /// Checks if the visible participant view for a given display is in a complete state based on the current view type.
    /// </summary>
    /// <param name="deviceId">Unique identifier for the display device.</param>
    /// <returns>True if the view is complete according to the current rules, false otherwise.</returns>
    // [UML] +IsViewComplete(String)
    public bool IsViewComplete(string deviceId)
    {
        LogInfo("Start, deviceId:" + deviceId);
        if (string.IsNullOrWhiteSpace(deviceId))
        {
            LogInfo("[VisibleParticipantsService] IsViewComplete called with empty deviceId, returning false");
            return false;
        }

        if (!_displayViewTypes.TryGetValue(deviceId, out var viewType))
        {
            LogInfo($"[VisibleParticipantsService] No view type registered for {deviceId}, view not complete");
            return false;
        }

        var segments = new HashSet<VisibleSegmentType>();
        // Device ids are matched without regard to case here, in line with the comparer on
        // _displayViewTypes. The SegmentKey dictionary itself is not shown to ignore case, so this
        // scan is what makes the lookup case-insensitive.
        foreach (var kvp in _store)
        {
            if (kvp.Key.DeviceId.Equals(deviceId, StringComparison.OrdinalIgnoreCase))
            {
                // Only populated segments count towards the ViewCompleteRule
                bool isSegmentPopulated = kvp.Value.ParticipantModelIds.Count > 0;
                if (isSegmentPopulated)
                {
                    segments.Add(kvp.Key.SegmentType);
                }
            }
        }

        LogInfo($"[VisibleParticipantsSegments] deviceId={deviceId}; populatedSegments=[{string.Join(",", segments)}]");

        // A view type that has no entry in ViewCompleteRules is never complete, so
        // OnParticipantsChanged never fires for it.
        return ViewCompleteRules.TryGetValue(viewType, out var rule) && rule(segments);
    }

    /// <summary>
    /// Resets visible participant data for a specific display using its deviceId.
    /// Triggers immediately and notifies subscribers.
    /// </summary>
    /// <param name="logTransInfo">For logging, marking the thread and tracert across threads.</param>
    /// <param name="deviceId">The identifier of the display panel.</param>
    // [UML] +ResetDisplay(LogTransInfo, String)
    public void ResetDisplay(LogTransInfo logTransInfo, string deviceId)
    {
        var transInfo = new LogTransInfo(logTransInfo);
        LogInfo("Start, device:" + deviceId, transInfo);
        if (string.IsNullOrWhiteSpace(deviceId))
        {
            LogInfo("[VisibleParticipantsService] ResetDisplay called with empty device");
            return;
        }

        // The keys are materialised first so that the removals below do not run during the query
        // over _store.Keys.
        var keysToRemove = _store.Keys
            .Where(k => k.DeviceId.Equals(deviceId, StringComparison.OrdinalIgnoreCase))
            .ToList();

        foreach (var key in keysToRemove)
        {
            _store.TryRemove(key, out _);
        }

        // Remove the view type for this display
        _displayViewTypes.TryRemove(deviceId, out _);
        // The view type is removed before the log and the event, so a subscriber that calls
        // IsViewComplete for this device gets false.
        LogInfo(GetDebugInfo(), transInfo);

        // Immediately notify subscribers of the reset
        OnParticipantsChanged?.Invoke(this, ParticipantsChangedEventArgs.CreateReset(deviceId));

        LogInfo($"[VisibleParticipantsReset] scope=Display; deviceId={deviceId}; removedSegments={keysToRemove.Count}", transInfo);
    }

    /// <summary>
    /// Clears all registered visible participant data and performs a global reset.
    /// Triggered directly and immediately when called.
    /// </summary>
    /// <param name="transInfo">For logging, marking the thread and tracert across threads.</param>
    /// <param name="needReport">Whether to trigger report after clearing.</param>
    // [UML] +ClearAll(LogTransInfo, Boolean)
    public void ClearAll(LogTransInfo transInfo, bool needReport = false)
    {
        var reportTransInfo = new LogTransInfo(transInfo);
        LogInfo("Start", reportTransInfo);
        var count = _store.Count;

        _store.Clear();
        _displayViewTypes.Clear();
        // Going through the property raises OnHighlightSpeakerChanged with null, but only when a
        // speaker was set. An event declared non-nullable can therefore receive null.
        HighlightSpeaker = null;

        if (needReport)
        {
            // An empty string as the payload stands for the whole-room report, in contrast to the
            // per-device report in RestAndReportParticipants.
            OnNotifyReport?.Invoke(null, new TransEntity<string>(reportTransInfo, string.Empty));
        }
        LogInfo(GetDebugInfo(), reportTransInfo);

        LogInfo($"[VisibleParticipantsReset] scope=AllDisplays; removedSegments={count}", reportTransInfo);
    }

    // [UML] +RestAndReportParticipants(LogTransInfo, String)
    public void RestAndReportParticipants(LogTransInfo transInfo, string deviceId)
    {
        var reportTransInfo = new LogTransInfo(transInfo);
        LogInfo($"Start, deviceId:{deviceId}, isMultipleMonitor:{WindowManager.Instance.IsMultipleMonitor}", reportTransInfo);

        // With a single monitor all state is wiped, including HighlightSpeaker. With several
        // monitors only this display's segments and view type are reset, and the speaker is kept.
        // ClearAll is called with needReport false so that only the single notification below is
        // raised.
        if (!WindowManager.Instance.IsMultipleMonitor)
        {
            ClearAll(reportTransInfo, false);
        }
        else
        {
            ResetDisplay(reportTransInfo, deviceId);
        }

        OnNotifyReport?.Invoke(null, new TransEntity<string>(reportTransInfo, deviceId));

        LogInfo("End", reportTransInfo);
    }

    /// <summary>
    /// Determines how the speaking indicator should be shown for the given participant modelId.
    /// </summary>
    /// <param name="modelId">Participant model ID to query.</param>
    /// <returns>The speaking indicator action to apply.</returns>
    // [UML] +GetSpeakingIndicatorAction(Int64)
    public SpeakingIndicatorAction GetSpeakingIndicatorAction(long modelId)
    {
        var transInfo = new LogTransInfo();
        LogInfo($"Start, modelId:{modelId}", transInfo);

        if (modelId == 0)
        {
            LogInfo("[VisibleParticipantsService] GetSpeakingIndicatorAction called with modelId=0, returning None", transInfo);
            return SpeakingIndicatorAction.None;
        }

        // see which segments contain this participant and what their behavior is.
        LogDebug(GetDebugInfo(), transInfo);

        // Highlight takes precedence over suppression in every segment on every device. The loop
        // stops at the first highlight-capable match, because nothing found afterwards can change
        // the result.
        bool isFoundSupportsHighlight = false;
        bool isFoundSuppressesTextual = false;

        foreach (var kvp in _store)
        {
            if (kvp.Value.ParticipantModelIds.Contains(modelId))
            {
                if (kvp.Key.SupportsHighlight)
                {
                    isFoundSupportsHighlight = true;
                    break;
                }

                if (kvp.Key.SuppressesTextual)
                {
                    isFoundSuppressesTextual = true;
                }
            }
        }

        // A participant who appears in no segment at all, or only in segments that neither
        // highlight nor suppress, gets Textual. Only id 0 short-circuits to None.
        if (isFoundSupportsHighlight)
        {
            // Highlight wins over suppression.
            LogInfo(BuildSpeakingIndicatorDecisionLog(modelId, SpeakingIndicatorAction.Highlight), transInfo);
            return SpeakingIndicatorAction.Highlight;
        }
        if (isFoundSuppressesTextual)
        {
            LogInfo(BuildSpeakingIndicatorDecisionLog(modelId, SpeakingIndicatorAction.None), transInfo);
            return SpeakingIndicatorAction.None;
        }
        LogInfo(BuildSpeakingIndicatorDecisionLog(modelId, SpeakingIndicatorAction.Textual), transInfo);
        return SpeakingIndicatorAction.Textual;
    }

    // [UML] -BuildSpeakingIndicatorDecisionLog(Int64, SpeakingIndicatorAction)
    private string BuildSpeakingIndicatorDecisionLog(long modelId, SpeakingIndicatorAction action)
    {
        var matchedSegments = new List<string>();
        var populatedSegments = new List<string>();

        // The entries are sorted by device and segment so the log line stays stable between calls,
        // since ConcurrentDictionary enumeration order is not defined.
        foreach (var kvp in _store.OrderBy(item => item.Key.DeviceId).ThenBy(item => item.Key.SegmentType))
        {
            var data = kvp.Value;
            // Empty segments are skipped because they can never match and would only add clutter
            // to the log.
            if (data.ParticipantModelIds.Count <= 0)
            {
                continue;
            }

            var ids = string.Join(",", data.ParticipantModelIds.Select(FormatParticipantId));
            populatedSegments.Add(
                $"{kvp.Key.DeviceId}/{kvp.Key.SegmentType}=[{ids}]" +
                $"(highlight={kvp.Key.SupportsHighlight},suppressTextual={kvp.Key.SuppressesTextual})");

            if (data.ParticipantModelIds.Contains(modelId))
            {
                matchedSegments.Add(
                    $"{kvp.Key.DeviceId}/{kvp.Key.SegmentType}" +
                    $"(highlight={kvp.Key.SupportsHighlight},suppressTextual={kvp.Key.SuppressesTextual})");
            }
        }

        // This reason text restates the rules in GetSpeakingIndicatorAction, so it has to change
        // whenever those rules change.
        var reason = action switch
        {
            SpeakingIndicatorAction.Highlight => "speaker matched a highlight-capable segment",
            SpeakingIndicatorAction.None => "speaker matched a suppress-textual segment",
            SpeakingIndicatorAction.Textual => matchedSegments.Count > 0
                ? "speaker only matched non-suppressing segments such as sharing content"
                : "speaker modelId was absent from all populated visible segments",
            _ => "unknown"
        };

        return "[SpeakingIndicatorDecision]" +
            $" modelId={modelId};" +
            $" action={action};" +
            " reason=" + reason +
            "; matchedSegments=[" + string.Join(";", matchedSegments) + "]" +
            "; populatedSegments=[" + string.Join(";", populatedSegments) + "]";
    }

    // [UML] -FormatParticipantId(Int64)
    private static string FormatParticipantId(long id)
    {
        // The sharing marker is labelled so it is not mistaken for a real participant id in the
        // logs.
        return id == SharingParticipantModelId ? $"{id}(SharingMarker)" : id.ToString();
    }

    // [UML] +GetVisibleParticipantModelIds()
    public IReadOnlyList<long> GetVisibleParticipantModelIds()
    {
        // The sharing marker is excluded so that only real participants are returned. Distinct
        // removes one participant shown in several segments or on several displays. The zero check
        // only guards, because updates already drop id 0.
        return _store.Values
            .SelectMany(segment => segment.ParticipantModelIds)
            .Where(modelId => modelId != 0 && modelId != SharingParticipantModelId)
            .Distinct()
            .ToList();
    }

    // [UML] +GetDebugInfo()
    public string GetDebugInfo()
    {
        var sb = new StringBuilder();
        sb.Append("Visible Participants Debug Info:");

        // Summary
        sb.Append("\r Summary:");
        sb.Append($"  TotalDisplays: {_displayViewTypes.Count};");
        sb.Append($"  TotalSegments: {_store.Count};");

        // Unlike GetVisibleParticipantModelIds, this count includes the sharing marker.
        var uniqueParticipants = _store.Values
            .SelectMany(v => v.ParticipantModelIds)
            .Distinct()
            .ToList();
        sb.Append($"  UniqueParticipants: {uniqueParticipants.Count};");
        sb.Append($"  HighlightSpeaker: {_highlightSpeaker?.getModelId()};");

        // Event Subscribers
        sb.Append("\r EventSubscribers:");
        sb.Append($"  OnParticipantsChanged: {OnParticipantsChanged?.GetInvocationList().Length ?? 0};");
        sb.Append($"  OnHighlightSpeakerChanged: {OnHighlightSpeakerChanged?.GetInvocationList().Length ?? 0};");
        sb.Append($"  OnNotifyReport: {OnNotifyReport?.GetInvocationList().Length ?? 0};");

        // Display ViewTypes
        sb.Append("\r Registered ViewTypes:");
        foreach (var kvp in _displayViewTypes)
        {
            var isComplete = IsViewComplete(kvp.Key);
            sb.Append($"  {kvp.Key}: {kvp.Value} (Complete={isComplete});");
        }

        // Segments
        sb.Append("\r Segments:");
        foreach (var kvp in _store)
        {
            sb.Append($"\r  {kvp.Key.DeviceId}/{kvp.Key.SegmentType}:");
            var ids = kvp.Value.ParticipantModelIds.Select(FormatParticipantId);
            sb.Append($"    ParticipantIds: [{string.Join(",", ids)}];");
            sb.Append($"    Count: {kvp.Value.ParticipantModelIds.Count};");
            // LastUpdated is stored in UTC, so this time is UTC and not local time.
            sb.Append($"    LastUpdated: {kvp.Value.LastUpdated:yyyy-MM-dd HH:mm:ss.fff};");
            sb.Append($"    SupportsHighlight: {kvp.Key.SupportsHighlight};");
            sb.Append($"    SuppressesTextual: {kvp.Key.SuppressesTextual};");
        }

        return sb.ToString();
    }


    // [UML] #OnInit(LogTransInfo)
    protected override void OnInit(LogTransInfo logTransInfo)
    {
    }

    // [UML] #OnClean(LogTransInfo)
    protected override void OnClean(LogTransInfo logTransInfo)
    {
    }
}
