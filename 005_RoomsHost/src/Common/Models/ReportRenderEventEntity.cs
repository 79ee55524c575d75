/*
 * Render event report payload based on JsonBase; each of its five string fields starts as "UnSet"
 * until the caller fills it in.
 */
using RoomsHost.Utils;

namespace RoomsHost.Common.Models
{
    public class ReportRenderEventEntity : JsonBase
    {
        public string EventName { get; set; } = "UnSet";

        public string TransToken { get; set; } = "UnSet";

        public string ErrorMessage { get; set; } = "UnSet";

        public string ViewName { get; set; } = "UnSet";

        public string MeetingId { get; set; } = "UnSet";
    }
}
