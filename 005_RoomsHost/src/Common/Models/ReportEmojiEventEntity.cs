/*
 * Emoji event report payload based on JsonBase; each field defaults to "UnSet", so unassigned
 * values stay visible in the output.
 */
using RoomsHost.Utils;

namespace RoomsHost.Common.Models
{
    public class ReportEmojiEventEntity : JsonBase
    {
        public string EventName { get; set; } = "UnSet";

        public string ErrorMessage { get; set; } = "UnSet";

        public string EmojiCode { get; set; } = "UnSet";

        public string MeetingId { get; set; } = "UnSet";
    }
}
