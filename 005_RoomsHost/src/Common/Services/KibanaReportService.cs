/*
 * Forwards event reports to its Controller. The constructor passes this service into the two
 * report helpers so they can send their reports through it. Init and clean do nothing.
 */
using Ixvalin;
using RoomsHost.Common.KibanaReport;
using RoomsHost.Common.UIControllers;
using RoomsHost.Service.Base;
using RoomsHost.Utils.Logger;

namespace RoomsHost.Common.Services
{
    public class KibanaReportService : ServiceBase<UIKibanaReportController>
    {
        public RenderEventReport RenderEventReport { get; }
        public EmojiEventReport EmojiEventReport { get; }

        public KibanaReportService()
        {
            RenderEventReport = new RenderEventReport(this);
            EmojiEventReport = new EmojiEventReport(this);
        }

        protected override void OnInit(LogTransInfo logTransInfo)
        {
        }

        protected override void OnClean(LogTransInfo logTransInfo)
        {
        }

        public void ReportEvent(KibanaEventType eventType, string eventBody)
        {
            Controller.reportEvent(eventType, eventBody);
        }

        /// <summary>
        /// Same forwarding as ReportEvent, but the event type is a raw string rather than a
        /// KibanaEventType value.
        /// </summary>
        public void ReportEventOrginal(string eventType, string eventBody)
        {
            Controller.reportEventOrginal(eventType, eventBody);
        }
    }
}
