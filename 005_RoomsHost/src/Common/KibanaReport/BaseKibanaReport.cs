/*
 * Base for event-reporting classes. It stores the KibanaReportService given to its constructor and
 * forwards each event to it unchanged, either typed by a KibanaEventType value or named by a raw
 * string. Subclasses build the body text themselves and call these protected methods.
 */
using Ixvalin;
using RoomsHost.Common.Services;
using RoomsHost.Utils.Base;

namespace RoomsHost.Common.KibanaReport
{
    /// <summary>
    /// Kibana埋点模块基类
    /// </summary>
    public class BaseKibanaReport : RoomsBaseClass
    {

        private KibanaReportService _kibanaReportService;
        public BaseKibanaReport(KibanaReportService kibanaReportService)
        {
            _kibanaReportService = kibanaReportService;
        }

        /// <summary>
        /// 上报Kibana
        /// </summary>
        /// <param name="eventType"></param>
        /// <param name="eventBody"></param>
        protected void ReportEvent(KibanaEventType eventType, string eventBody)
        {
            _kibanaReportService.ReportEvent(eventType, eventBody);
        }

        protected void ReportEventOrginal(string eventType, string eventBody)
        {
            _kibanaReportService.ReportEventOrginal(eventType, eventBody);
        }

    }
}
