/*
 * Reports render-view problems and their recovery. Each public method copies the trace token and
 * logs a start line with the masked meeting id and view name. It then fills a
 * ReportRenderEventEntity from the arguments, serializes it to JSON, sends it through the base
 * class and logs the end. Both events are sent as KibanaEventType.Exception and differ only in
 * EventName and ErrorMessage.
 */
using Ixvalin;
using RoomsHost.Common.Extensions;
using RoomsHost.Common.Models;
using RoomsHost.Common.Services;
using RoomsHost.Utils.Logger;


namespace RoomsHost.Common.KibanaReport

{
    /// <summary>
    /// 上报Render相关事件
    /// </summary>
    public class RenderEventReport : BaseKibanaReport
    {
        public RenderEventReport(KibanaReportService kibanaReportService) : base(kibanaReportService)
        {
        }

        /// <summary>
        /// 上报 异常 埋点
        /// </summary>
        /// <param name="logTransInfo"></param>
        /// <param name="error"></param>
        /// <param name="meetingId"></param>
        /// <param name="controlToken"></param>
        /// <param name="ViewName"></param>
        public void ReportRenderException(LogTransInfo logTransInfo, string error, string meetingId,
            string controlToken, string ViewName)
        {
            LogTransInfo transToken = new LogTransInfo(logTransInfo);
            LogInfo(
                $"Start,meetingId={meetingId.SensitiveDesensitization()},transToken={transToken},ViewName={ViewName}",
                transToken,
                "ReportRenderException");
            // The caller's controlToken, not the logging trace token, becomes the entity's
            // TransToken, so the report carries the render control's token rather than this log
            // call's.
            ReportRenderEventEntity reportRenderConfigEntity = new()
            {
                EventName = "Render_Event_Exception",
                TransToken = controlToken,
                ErrorMessage = error,
                ViewName = ViewName,
                MeetingId = meetingId
            };
            var content = reportRenderConfigEntity.ToJsonString();
            ReportEvent(KibanaEventType.Exception, content);
            LogInfo("End", transToken, "ReportRenderException");
        }

        /// <summary>
        /// 上报 修复 埋点
        /// </summary>
        /// <param name="logTransInfo"></param>
        /// <param name="meetingId"></param>
        /// <param name="controlToken"></param>
        /// <param name="ViewName"></param>
        public void ReportRenderRepaired(LogTransInfo logTransInfo, string meetingId,
            string controlToken, string ViewName)
        {
            LogTransInfo transToken = new LogTransInfo(logTransInfo);
            LogInfo(
                $"Start,meetingId={meetingId.SensitiveDesensitization()},transToken={transToken},ViewName={ViewName}",
                transToken,
                "ReportRenderRepaired");
            // ErrorMessage is fixed to "Repaired", so a receiver tells the two events apart by
            // EventName and this text.
            ReportRenderEventEntity reportRenderConfigEntity = new()
            {
                EventName = "Renderr_Event_Repaired",
                TransToken = controlToken,
                ErrorMessage = "Repaired",
                ViewName = ViewName,
                MeetingId = meetingId
            };
            var content = reportRenderConfigEntity.ToJsonString();
            // Repair events also use KibanaEventType.Exception, so they are filed under the same
            // event type as ReportRenderException reports.
            ReportEvent(KibanaEventType.Exception, content);
            LogInfo("End", transToken, "ReportRenderRepaired");
        }
    }
}
