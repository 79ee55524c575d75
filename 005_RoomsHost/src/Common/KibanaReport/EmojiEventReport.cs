/*
 * Reports a failed emoji creation. It copies the trace token, reads the current meeting id from
 * IOC.RoomsApplication and logs the start. It then serializes a ReportEmojiEventEntity to JSON,
 * sends it through the base class under the Emoji_Exception string type, and logs the end.
 */
using RoomsHost.Common.Extensions;
using RoomsHost.Common.Models;
using RoomsHost.Common.Services;
using RoomsHost.Utils.Logger;

namespace RoomsHost.Common.KibanaReport

{
    /// <summary>
    /// 上报Emoji相关事件
    /// </summary>
    public class EmojiEventReport : BaseKibanaReport
    {
        public EmojiEventReport(KibanaReportService kibanaReportService) : base(kibanaReportService)
        {
        }

        /// <summary>
        /// 上报 Emojo创建失败埋点
        /// </summary>
        /// <param name="emojiCode"></param>
        /// <param name="logTransInfo"></param>
        /// <param name="error"></param>
        public void EmojiCreateException(LogTransInfo logTransInfo,string emojiCode, string error)
        {
            LogTransInfo transToken = new LogTransInfo(logTransInfo);
            // The meeting id comes from the application object, not from the caller, and is masked
            // with SensitiveDesensitization before it is logged.
            var meetingId = IOC.RoomsApplication.MeetingId;
            LogInfo($"Start,meetingId={meetingId.SensitiveDesensitization()},transToken={transToken}", transToken,
                "EmojiCreateException");
            ReportEmojiEventEntity reportRenderConfigEntity = new ReportEmojiEventEntity()
            {
                EventName = "Emoji_Create_Exception",
                ErrorMessage = error,
                MeetingId = meetingId,
                EmojiCode = emojiCode,
            };
            var content = reportRenderConfigEntity.ToJsonString();
            // Sent with the raw string type rather than a KibanaEventType value, so the recorded
            // type is the Emoji_Exception constant.
            ReportEventOrginal(Emoji_Exception, content);
            LogInfo("End", transToken, "EmojiCreateException");
        }

        public const string Emoji_Exception = "Emoji_Exception";
    }
}
