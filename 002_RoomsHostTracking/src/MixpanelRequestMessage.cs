/*
 * Carries one queued Mixpanel request: its kind, event name, distinct id, properties, category and
 * cancellation token. ToString shows only kind, event and distinct id.
 */
using System.Threading;

namespace RoomsHost.Tracking;

internal class MixpanelRequestMessage
{
    public MessageKind MessageKind { get; set; }
    public string Event { get; set; }
    public object DistinctId { get; set; }
    public object Properties { get; set; }
    public string CustomCategory { get; set; }
    public CancellationToken CancellationToken { get; set; }

    public override string ToString()
    {
        return $"MessageType:{MessageKind}, Event:{Event}, DistinctId:{DistinctId}";
    }
}
