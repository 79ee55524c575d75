/*
 * Turns whiteboard sharing results and entrance/LD switches into the state of a whiteboard button:
 * its ButtonStatusEnum value, whether the share entrance is shown, and whether a whiteboard is
 * active. UpdateStatus is the main state machine. A private flag remembers that another party is
 * sharing, so that a later Share hides the button. UpdateEntrance and UpdateLD set the button
 * state directly. All three raise OnButtonStatusUpdated after applying changes, except for
 * UpdateStatus's early return. Reset restores the defaults without raising the event.
 */
using DranoNex;
using RoomsHost.Utils.Logger;
using System;

namespace RoomsHost.Utils
{
    public class WhiteboardStatusManager
    {
        #region Properties
        /// <summary>
        /// Rebuilt on every use and includes ToString, so each log line carries the instance hash
        /// and a snapshot of the current state.
        /// </summary>
        private string _logKey
        {
            get
            {
                return $"[WBButtonStatus]<{this.GetHashCode()}> <Whiteboard> {ToString()} ";
            }
        }
        /// <summary>
        /// Set by SharedByOther and cleared by the idle statuses or by Reset; it decides how Share
        /// is displayed.
        /// </summary>
        private bool _isOtherSharing;
        #endregion

        #region Event
        public event EventHandler OnButtonStatusUpdated;
        #endregion

        #region Properties
        public ButtonStatusEnum WhiteboardButtonStatus { get; private set; } = ButtonStatusEnum.UncheckedEnable;

        public bool ShowShareEntrance { get; private set; } = true;

        public bool IsWhiteboard { get; private set; } = false;
        #endregion

        #region Public API
        public void UpdateStatus(EWhiteboardSharingResult status, CallerType callerType)
        {
            Log.Instance.Info($"{_logKey}Update Status:{status}, CallType:{callerType}---Start");
            /// 底层逻辑：会议开始的时候，也会由 Init（enableLD-false）产生一次特殊回调
            /// 因此，对 Connecting 和 Connected 状态不处理。
            switch(status)
            {
                // Local and Inviting are skipped as well. For all four, the method returns before
                // raising OnButtonStatusUpdated, so subscribers see nothing.
                case EWhiteboardSharingResult.Local:
                case EWhiteboardSharingResult.Inviting:
                case EWhiteboardSharingResult.Connecting:
                case EWhiteboardSharingResult.Connected:
                    Log.Instance.Warn($"{_logKey} Return! Status:{status},  CallType:{callerType}, RaiseUpdated:false---end");
                    return;
            }

            // A status matched by neither switch still reaches the event below, with the state
            // unchanged.
            switch (status)
            {
                case EWhiteboardSharingResult.Success:
                case EWhiteboardSharingResult.Normal:
                case EWhiteboardSharingResult.BeingDrag:
                case EWhiteboardSharingResult.END:
                    {
                        // Display communication
                        WhiteboardButtonStatus = ButtonStatusEnum.UncheckedEnable;
                        ShowShareEntrance = true;
                        _isOtherSharing = false;
                        IsWhiteboard = false;
                    }
                    break;
                // Conflict leaves IsWhiteboard and the other-sharing flag as they were.
                case EWhiteboardSharingResult.Conflict:
                    {
                        // E2ee conflict
                        WhiteboardButtonStatus = ButtonStatusEnum.CheckedEnable;
                        ShowShareEntrance = false;
                    }
                    break;
                case EWhiteboardSharingResult.Share:
                    {
                        // Begin to share
                        IsWhiteboard = true;
                        // Example: SharedByOther followed by Share gives Hidden, with the entrance
                        // shown and IsWhiteboard true. Share on its own gives CheckedEnable, with
                        // the entrance hidden.
                        if (_isOtherSharing)
                        {
                            WhiteboardButtonStatus = ButtonStatusEnum.Hidden;
                            ShowShareEntrance = true;
                        }
                        else
                        {
                            WhiteboardButtonStatus = ButtonStatusEnum.CheckedEnable;
                            ShowShareEntrance = false;
                        }
                    }
                    break;
                case EWhiteboardSharingResult.SharedByOther:
                    {
                        _isOtherSharing = true;
                        WhiteboardButtonStatus = ButtonStatusEnum.Hidden;
                        ShowShareEntrance = true;
                    }
                    break;
            }

            OnButtonStatusUpdated?.Invoke(this, EventArgs.Empty);
            
            Log.Instance.Warn($"{_logKey}Update Status:{status},  CallType:{callerType}---end");
        }
        /// <summary>
        /// 更新副屏的入口（持续分享时）
        /// </summary>
        public void UpdateEntrance(bool enableEntrance)
        {
            Log.Instance.Info($"{_logKey}Update entrance,enableEntrance={enableEntrance}---Start");

            // Only the button status changes, plus IsWhiteboard when disabling; ShowShareEntrance
            // and the other-sharing flag are kept.
            if (enableEntrance)
            {
                WhiteboardButtonStatus = ButtonStatusEnum.UncheckedEnable;
            }
            else
            {
                WhiteboardButtonStatus = ButtonStatusEnum.Hidden;
                IsWhiteboard = false;
            }
            OnButtonStatusUpdated?.Invoke(this, EventArgs.Empty);
            Log.Instance.Warn($"{_logKey}Update entrance,enableEntrance={enableEntrance}---end");
        }
        /// <summary>
        /// Enable 的状态下，UpdateLD
        /// </summary>
        public void UpdateLD(bool enableLD)
        {
            Log.Instance.Info($"{_logKey}Update LD,enableLD={enableLD}---Start");
            // Adds only its own log lines around UpdateEntrance, so LD and entrance switches have
            // the same effect.
            UpdateEntrance(enableLD);
            Log.Instance.Warn($"{_logKey}Update LD,enableLD={enableLD}---end");
            
        }

        /// <summary>
        /// Leaves IsWhiteboard as it is and raises no event, so bound views are not told about the
        /// reset.
        /// </summary>
        public void Reset()
        {
            _isOtherSharing = false;
            WhiteboardButtonStatus = ButtonStatusEnum.UncheckedEnable;
            ShowShareEntrance = true;
            Log.Instance.Warn(_logKey + " Reset");
        }
        #endregion

        #region Overrides
        public override string ToString()
        {
            return $"IsWB:{IsWhiteboard},ButtonStatus:{WhiteboardButtonStatus},ShowShare:{ShowShareEntrance},OtherShare:{_isOtherSharing};";
        }
        #endregion
    }
}
