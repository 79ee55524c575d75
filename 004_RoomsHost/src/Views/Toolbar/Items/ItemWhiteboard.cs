/*
 * Whiteboard toggle whose checked state binds to ViewModel.IsWhiteboardStarted. While the
 * whiteboard runs, its text switches to the stop-share key. A tap disables the button and asks the
 * view model to start or stop the whiteboard. Within this class, only a failed call or the
 * WhiteboardEnableStatusUpdate event handler makes it enabled again. The event handler is
 * registered in the constructor and removed in Dispose.
 */
using CommunityToolkit.Mvvm.Input;
using RoomsHost.Common.Enums;
using RoomsHost.Event;
using RoomsHost.I18N;
using RoomsHost.Utils;
using RoomsHost.Utils.Logger;
using RoomsHost.ViewModels.Toolbar;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Data;

namespace RoomsHost.Views.Toolbar.Items
{
    public class ItemWhiteboard : ItemAbstractIconTextToggleable<TemplateItemIconTextToggleButton, ToolbarViewModel>
    {
        /// <summary>
        /// The hash code in the prefix tells separate instances apart in the logs.
        /// </summary>
        private string _logKey
        {
            get { return $"[ItemWhiteboard]<{this.GetHashCode()}> "; }
        }
        private I18NKeys _i18NKeys = I18NKeys.ToolbarItemTextWhiteboard;

        public override I18NKeys I18NKey => _i18NKeys;

        public override DrawingImageResourceKey IconImageSource => DrawingImageResourceKey.whiteboard_start;
        public override string IsCheckedBindingName => nameof(ViewModel.IsWhiteboardStarted);
        public override I18NKeys I18NKeyChecked => _i18NKeys;

        public override DrawingImageResourceKey IconImageSourceChecked => DrawingImageResourceKey.whiteboard_stop;

        public ItemWhiteboard(int index) : base(index)
        {
            // Registered per instance with this as the key, which lets Dispose remove it with
            // RemoveHandler(this).
            RoomsEventManager.AddHandler<WhiteBoardArgs>(this, RoomsEventType.WhiteboardEnableStatusUpdate, Instance_OnWhiteboardEnabled);
        }

        private void Instance_OnWhiteboardEnabled(object sender, RoomsEventMessage<WhiteBoardArgs> e)
        {
            // The event's Enable flag is what normally turns the button back on after a tap.
            SetEnable(e.Message.Enable, "OnWhiteboardEnableCallback");
            Log.Instance.Info($"{_logKey}<Whiteboard>,isEnabled={e},End");
        }

        public void UpdateItemText(bool? isWhiteobarStart)
        {
            // A null value, such as when there is no view model, is treated like false and shows
            // the whiteboard text.
            if (isWhiteobarStart.HasValue && isWhiteobarStart.Value)
            {
                _i18NKeys = I18NKeys.ToolbarItemTextStopShare;
            }
            else
            {
                _i18NKeys = I18NKeys.ToolbarItemTextWhiteboard;
            }
            UpdateI18NKey();
            UpdateI18NKeyChecked();

            Log.Instance.Info($"{_logKey}<Whiteboard>,isWhiteobarStart={isWhiteobarStart}");
        }

        protected override void OnViewModelChanged()
        {
            base.OnViewModelChanged();
            if (ViewModel != null)
            {
                // Refreshes the text for the new view model's current whiteboard state.
                UpdateItemText(ViewModel?.IsWhiteboardStarted);
            }


            var logger = Log.Instance;
            logger.Warn($"{_logKey}<Whiteboard> viewmodel changed. viewmodel:{ViewModel?.GetHashCode()}");
        }

        public override void OnClick()
        {
            base.OnClick();

            // Disabling first blocks repeated taps while the start or stop request is pending.
            SetEnable(false, "ItemWhiteboard.OnClicke");
            if (IsChecked)
            {
                var startResult = ViewModel?.startWhiteBoard();
                // Only an explicit false counts as failure. A null result, when ViewModel is null,
                // leaves the button disabled, the same as a success.
                if (startResult.HasValue && startResult.Value == false)
                {
                    SetEnable(true, "StartWhiteboard.Failed");
                    Log.Instance.Error(_logKey + "<Whiteboard> Start Whiteboard failed!");
                }
                else
                {
                    Log.Instance.Warn(_logKey + "<Whiteboard> Start Whiteboard!");
                }
            }
            else
            {
                var stopResult = ViewModel?.stopWhiteBoard();
                // The stop path uses the same rule: only false re-enables the button here.
                if (stopResult.HasValue && stopResult.Value == false)
                {
                    SetEnable(true, "StopWhiteboard.Failed");
                    Log.Instance.Error(_logKey + "<Whiteboard> Stop failed!");
                }
                else
                {
                    Log.Instance.Warn(_logKey + "<Whiteboard> Stop Whiteboard");
                }
            }
        }

        /// <summary>
        /// The compiler fills callerMemberName with the calling member's name, and methodName
        /// carries a label the caller picks, so both appear in the log.
        /// </summary>
        public void SetEnable(bool isEnable, string methodName, [CallerMemberName] string callerMemberName = "Unknow")
        {
            Log.Instance.Warn($"{_logKey}<Whiteboard> SetEnable:{isEnable}, oldValue:{IsEnabled}, caller:{callerMemberName}, method:{methodName}");
            IsEnabled = isEnable;
        }

        public override void Dispose()
        {
            base.Dispose();
            // The event handler is unregistered and the checked binding and value are cleared, so
            // a disposed item no longer reacts to whiteboard updates.
            RoomsEventManager.RemoveHandler(this);
            BindingOperations.ClearBinding(this, IsCheckedProperty);
            ClearValue(IsCheckedProperty);
            Log.Instance.Warn(_logKey + "<Whiteboard> unregister whiteboard status upated event.");
        }
    }
}
