/*
 * Works out whether the multiple-display indicator should be shown and which display an
 * edit-display indicator points to, then republishes both as events that carry log-tracing info.
 * OnInit subscribes to the mirror service's status changes and to the layout-mode controller's
 * edit-indicator updates, and OnClean removes the same two handlers, so the two methods must stay
 * paired. The show value that callers request is remembered, so a later mirror-status change can
 * recompute the published value without a new request.
 */
using System;
using RoomsHost.Common.Enums;
using RoomsHost.Common.Models;
using RoomsHost.Service.Base;
using RoomsHost.Utils.Logger;

namespace RoomsHost.Service
{
    public class DisplayIndicatorService : ServiceBase
    {
        public event EventHandler<TransEntity<bool>> OnShowStatusChanged;
        public event EventHandler<TransEntity<int>> OnEditDisplayIndicator;
        /// <summary>
        /// The last show value requested through UpdateDisplayIndicator, not the value that was
        /// published. It is reused whenever the mirroring status changes.
        /// </summary>
        private bool _lastShowStatus;

        protected override void OnClean(LogTransInfo logTransInfo)
        {
            ServiceCenter.LayoutModeSettingsService.Controller.OnEditDisplayIndicatorUpdated -= OnEditDisplayIndicatorUpdated;
            ServiceCenter.MirrorDisplayService.OnMirrorStatusChanged -= OnMirrorStatusChanged;
        }

        private void OnEditDisplayIndicatorUpdated(Ixvalin.EEditDisplayIndicator displayIndicator)
        {
            // The source event carries no LogTransInfo, so a new one is created to trace this
            // notification.
            LogTransInfo logTransInfo = new LogTransInfo();
            LogInfo($"Start, indicator:{displayIndicator}", nameof(OnEditDisplayIndicatorUpdated));
            var displayIndex = GetEditDisplayIndicatorDisplayIndex(displayIndicator);
            OnEditDisplayIndicator?.Invoke(this, new TransEntity<int>(logTransInfo, displayIndex));
            LogInfo("End", nameof(OnEditDisplayIndicatorUpdated));
        }

        protected override void OnInit(LogTransInfo logTransInfo)
        {
            ServiceCenter.MirrorDisplayService.OnMirrorStatusChanged += OnMirrorStatusChanged;
            ServiceCenter.LayoutModeSettingsService.Controller.OnEditDisplayIndicatorUpdated += OnEditDisplayIndicatorUpdated;
        }

        private void OnMirrorStatusChanged(object? sender, TransEntity<ScreenMirrorStatus> e)
        {
            // Republishes with the stored request, so the published value follows mirroring. A
            // stored true becomes false once mirroring stops and true again when it resumes.
            NotifyShowMultipleDisplayIndicator(e.LogTransInfo, _lastShowStatus);
        }

        /// <summary>
        ///  the actual show value =  isShow && current mirroring stattus == Mirroring
        /// </summary>
        /// <param name="logTransInfo"></param>
        /// <param name="isShow"></param>
        private void NotifyShowMultipleDisplayIndicator(LogTransInfo logTransInfo, bool isShow)
        {
            LogTransInfo currentLogTransInfo = new LogTransInfo(logTransInfo);
            LogInfo($"Start, new show value={isShow}, last show value={_lastShowStatus}", currentLogTransInfo);
            // This is stored before the mirror check, so the field keeps the raw request even when
            // the published value is false.
            _lastShowStatus = isShow;
            var actualShow = isShow && ServiceCenter.MirrorDisplayService.MirrorStatus == ScreenMirrorStatus.Mirroring;
            LogInfo($"Calculated actual show value={actualShow}, Mirror status:{ServiceCenter.MirrorDisplayService.MirrorStatus}", currentLogTransInfo);
            OnShowStatusChanged?.Invoke(this, new TransEntity<bool>(currentLogTransInfo, actualShow));
            LogInfo($"End, Actual show={actualShow}, last show:{_lastShowStatus}, End", currentLogTransInfo);
        }

        public void UpdateDisplayIndicator(LogTransInfo logTransInfo, bool show)
        {
            LogTransInfo currentLogTransInfo = new LogTransInfo(logTransInfo);
            LogInfo($"Start, new show value={show}", currentLogTransInfo);
            NotifyShowMultipleDisplayIndicator(currentLogTransInfo, show);
            LogInfo($"End, last show:{_lastShowStatus}, End", currentLogTransInfo);
        }

        /// <summary>
        /// Maps EditDisplayIndicator1 to 0 and EditDisplayIndicator2 to 1. Any other value yields
        /// -1, which subscribers receive unchanged.
        /// </summary>
        private int GetEditDisplayIndicatorDisplayIndex(Ixvalin.EEditDisplayIndicator indicator)
        {
            switch (indicator)
            {
                case Ixvalin.EEditDisplayIndicator.EditDisplayIndicator2:
                    return 1;
                case Ixvalin.EEditDisplayIndicator.EditDisplayIndicator1:
                    return 0;
                default:
                    return -1;
            }
        }
    }
}
