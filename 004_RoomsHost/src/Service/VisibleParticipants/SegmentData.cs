using System;
using System.Collections.Immutable;

namespace RoomsHost.Service.VisibleParticipants
{
    /// <summary>
    /// Immutable per-(device, segment) state tracked by the dictionary.
    /// Any mutation must go through the owning lock and replace the record
    /// with a new instance (records are value-typed, so this is enforced
    /// structurally — there are no settable backing fields).
    /// </summary>
    public readonly record struct SegmentData
    {
        /// <summary>
        /// Set of ParticipantInfo.ModelIdHash values currently in this segment.
        /// Uses ImmutableHashSet so dictionary snapshots stay consistent under
        /// concurrent reads without copying.
        /// </summary>
        public ImmutableHashSet<long> ParticipantModelIds { get; init; }

        /// <summary>
        /// Timestamp of the most recent committed change. Preserved across
        /// no-op SetSegment calls; bumped only on actual mutation.
        /// </summary>
        public DateTime LastUpdated { get; init; }

        /// <summary>
        /// Convenience empty state — ImmutableHashSet.Empty + DateTime.MinValue.
        /// </summary>
        public static SegmentData Empty => new()
        {
            ParticipantModelIds = ImmutableHashSet<long>.Empty,
            LastUpdated = DateTime.MinValue,
        };
    }
}
