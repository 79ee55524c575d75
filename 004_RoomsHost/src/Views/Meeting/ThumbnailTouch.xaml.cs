/*
 * Code-behind for a movable touch thumbnail that shows one video viewport and its size, position
 * and minimize buttons. The controller pushes viewports through OnThumbnailViewPort, and one is
 * also pulled on first load. UpdateViewPort rebuilds the ThumbnailViewPortViewModel wrapper only
 * when the incoming source differs, and the wrapper's video-state events drive thumbnailRender. A
 * finished drag is mapped to a screen quadrant and sent to the controller, while button presses
 * and a five-second timer show and hide the buttons. OnClean stops the timer, releases the
 * renderer and viewport, detaches handlers and closes any open no-internet dialog.
 */
using DranoNex;
using RoomsHost.I18N;
using RoomsHost.ViewModels.ViewPortViewModel;
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using RoomsHost.Common.UIControllers;
using static RoomsHost.Tracking.DataTracking;
using RoomsHost.UserControls;
using RoomsHost.UserControls.Dialog;
using RoomsHost.Utils;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.Windows;
using RoomsHost.ViewModels;
using RoomsHost.Views.Bases;

namespace RoomsHost.Views.Meeting
{
    public partial class ThumbnailTouch
    {
        /// <summary>
        /// Runs at Background priority on this control's dispatcher, so Tick runs on the UI thread
        /// and can set IsHideButton directly.
        /// </summary>
        private readonly DispatcherTimer _dispatcherTimer;
        private ThumbnailViewPortViewModel _viewPort;
        /// <summary>
        /// Backing field for IsHideButton: set true when the countdown ends and false when the
        /// button grid is pressed.
        /// </summary>
        private bool _isHideButton;
        /// <summary>
        /// Countdown length in seconds before the buttons hide.
        /// </summary>
        private const int COUNT_DOWN_INTERVAL = 5;
        /// <summary>
        /// Holds the no-internet dialog; ShowNoInternetDialog clears it once ShowDialog returns,
        /// and CloseNoInternetDialog clears it after closing.
        /// </summary>
        private IMessageDialog noInternetDialog;

        public ThumbnailTouch()
        {
            InitializeComponent();
            _dispatcherTimer = new DispatcherTimer(DispatcherPriority.Background, this.Dispatcher)
            {
                Interval = System.TimeSpan.FromSeconds(COUNT_DOWN_INTERVAL)
            };
            _dispatcherTimer.Tick += DispatcherTimer_Tick;

            thumbnailRender.OnVideoRendered += VideoView_OnVideoRendered;
            this.ViewPortView.SizeChanged += ThumbnailTouch_SizeChanged;
            Container.MoveFinished += Container_MoveFinished;
            this.ThumbnailTouchButtonsGrid.Loaded += ThumbnailTouchButtonsGrid_Loaded;
            this.ThumbnailContent.SizeChanged += ThumbnailContent_SizeChanged;
        }

        public ThumbnailViewPortViewModel ViewPort
        {
            get => _viewPort;
            private set => OnPropertyChanged(ref _viewPort, value, nameof(ViewPort));
        }

        public bool IsHideButton
        {
            get => _isHideButton;
            private set => OnPropertyChanged(ref _isHideButton, value, nameof(IsHideButton));
        }

        /// <summary>
        /// Controller events are hooked only when a ViewModel exists; OnClean repeats the same null
        /// check before unhooking them.
        /// </summary>
        protected override void OnInitialize(LogTransInfo logTransInfo)
        {
            base.OnInitialize(logTransInfo);
            if (ViewModel is null)
            {
                return;
            }

            ViewModel.ViewModelController.OnThumbnailViewPort += ViewModel_ThumbnailViewPort;
            ViewModel.ViewModelController.OnPosition += ViewModel_OnPosition;
            ViewModel.ViewModelController.OnAdjustFailed += ViewModel_OnAdjustFailed;
            thumbnailRender.Initialize(logTransInfo);
        }

        /// <summary>
        /// Pulls the controller's current viewport instead of waiting for the next
        /// OnThumbnailViewPort push.
        /// </summary>
        protected override void OnViewFirstLoaded(LogTransInfo logTransInfo)
        {
            base.OnViewFirstLoaded(logTransInfo);
            if (this.ViewModel == null)
            {
                return;
            }
            // With multiple monitors no viewport is built here; UpdateViewPort has the same guard
            // for pushed viewports.
            if (WindowManager.Instance.IsMultipleMonitor)
            {
                return;
            }

            var viewPort = this.ViewModel.ViewModelController.getThumbnailViewPort();
            this.UpdateViewPort(viewPort);
        }

        protected override void OnClean(LogTransInfo logTransInfo)
        {
            // The timer is stopped first, so no later tick can set IsHideButton on a cleaned view.
            _dispatcherTimer.Stop();
            _dispatcherTimer.Tick -= DispatcherTimer_Tick;

            if (thumbnailRender != null)
            {
                thumbnailRender.OnVideoRendered -= VideoView_OnVideoRendered;
                thumbnailRender.Clean(logTransInfo);
            }

            // Uses the default needSetNull, so ViewPort ends up null after clean.
            CleanViewPort();
            this.ViewPortView.SizeChanged -= ThumbnailTouch_SizeChanged;
            Container.MoveFinished -= Container_MoveFinished;
            this.ThumbnailTouchButtonsGrid.Loaded -= ThumbnailTouchButtonsGrid_Loaded;
            if (ViewModel != null)
            {
                ViewModel.ViewModelController.OnThumbnailViewPort -= ViewModel_ThumbnailViewPort;
                ViewModel.ViewModelController.OnPosition -= ViewModel_OnPosition;
                ViewModel.ViewModelController.OnAdjustFailed -= ViewModel_OnAdjustFailed;
            }
            CloseNoInternetDialog();
        }

        /// <summary>
        /// Maps the dropped element's center to one of four equal quadrants of the parent. Example:
        /// parent (0,0,800,600) gives 400x300 quadrants; element spanning x 500–700, y 50–250 has
        /// center (600,150), which lies in corner3 (400,0,400,300), giving TopRight. Rect.Contains
        /// includes edges, so a center exactly at (400,300) matches corner1 first. A center outside
        /// the parent matches no quadrant, so TopLeft is sent with no tracking call.
        /// </summary>
        private void Container_MoveFinished(object sender, ThumbnailMoveableContainer.MoveFinishedEventArgs e)
        {
            var parentRect = e.ParentRect;
            var elementRect = e.ElementRect;
            var elementCenter = new Point(elementRect.Left + ((elementRect.Right - elementRect.Left) / 2), elementRect.Top + ((elementRect.Bottom - elementRect.Top) / 2));
            var halfWidth = parentRect.Width / 2;
            var halfHeight = parentRect.Height / 2;
            var corner1 = new Rect(parentRect.X, parentRect.Y, halfWidth, halfHeight);
            var corner2 = new Rect(parentRect.X, parentRect.Y + halfHeight, halfWidth, halfHeight);
            var corner3 = new Rect(parentRect.X + halfWidth, parentRect.Y, halfWidth, halfHeight);
            var corner4 = new Rect(parentRect.X + halfWidth, parentRect.Y + halfHeight, halfWidth, halfHeight);

            EIconPosition position = EIconPosition.EIconTopLeft;
            if (corner1.Contains(elementCenter))
            {
                position = EIconPosition.EIconTopLeft;
                ThumbnailTracking.MoveToLeftTop();
            }
            else if (corner2.Contains(elementCenter))
            {
                position = EIconPosition.EIconBottomLeft;
                ThumbnailTracking.MoveToLeftBottom();
            }
            else if (corner3.Contains(elementCenter))
            {
                position = EIconPosition.EIconTopRight;
                ThumbnailTracking.MoveToRightTop();
            }
            else if (corner4.Contains(elementCenter))
            {
                position = EIconPosition.EIconBottomRight;
                ThumbnailTracking.MoveToRightBottom();
            }

            this.ViewModel?.ViewModelController.setPosition(position);
        }

        private void ViewModel_OnAdjustFailed()
        {
            DialogUtil.ShowSimpleDialogAsync(
                I18NKeys.TouchAdjustThumbnailFailedTitle.GetLocalizationString(),
                I18NKeys.TouchAdjustThumbnailFailedText.GetLocalizationString());
        }

        private void ViewModel_ThumbnailViewPort(IViewPortViewModel viewport)
        {
            this.UpdateViewPort(viewport);
        }

        /// <summary>
        /// Any position update from the controller resets the container's drag placement.
        /// </summary>
        private void ViewModel_OnPosition(EIconPosition position)
        {
            this.Container?.ResetPosition();
        }

        private void ThumbnailTouch_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            this.UpdateSize();
        }

        /// <summary>
        /// needSetNull is false only when a new viewport replaces the old one at once, so ViewPort
        /// is not briefly raised as null. The video-state handler is detached before Clean, and the
        /// renderer is told there is no video.
        /// </summary>
        private void CleanViewPort(bool needSetNull = true, [CallerMemberName] string callerMemberName = "")
        {
            var logTransInfo = new LogTransInfo();
            this.LogInfo("Start", logTransInfo);
            if (this.ViewPort != null)
            {
                this.ViewPort.ViewPortHasVideoManager.OnVideoStateChanged -= this.ParticipantViewModel_OnHasVideoChanged;
                this.ViewPort.Clean(logTransInfo);
                this.thumbnailRender?.SetVideoState(logTransInfo, false);
                if (needSetNull)
                {
                    ViewPort = null;
                }
                this.LogInfo($"End,CleanViewPort done, callerMemberName:{callerMemberName}", logTransInfo);
            }
            else
            {
                this.LogInfo($"Return,CleanViewPort: ViewPort is already null, callerMemberName:{callerMemberName}", logTransInfo);
            }
        }

        /// <summary>
        /// The handler is attached before InitAndStart, so any video-state change raised during
        /// start reaches the renderer. UpdateSize then pushes the current bounds.
        /// </summary>
        private void InitViewPort(IViewPortViewModel viewport, [CallerMemberName] string callerMemberName = "")
        {
            var logTransInfo = new LogTransInfo();
            this.LogInfo("Start", logTransInfo);
            if (viewport != null)
            {
                this.ViewPort = new ThumbnailViewPortViewModel(viewport, Utils.Render.RenderElements.ViewType.Thumbnail);
                this.ViewPort.ViewPortHasVideoManager.OnVideoStateChanged += this.ParticipantViewModel_OnHasVideoChanged;
                this.ViewPort.InitAndStart(logTransInfo);
                this.UpdateSize();
                this.LogInfo($"End,InitViewPort done, callerMemberName:{callerMemberName}", logTransInfo);
            }
            else
            {
                this.LogInfo($"Return,Failed InitViewPort: viewport is null, callerMemberName:{callerMemberName}", logTransInfo);
            }
        }

        /// <summary>
        /// Null clears the current viewport. With no current wrapper a new one is built. A wrapper
        /// over a different source is cleaned without nulling and rebuilt. The same source is left
        /// untouched.
        /// </summary>
        private void UpdateViewPort(IViewPortViewModel viewport)
        {
            if (WindowManager.Instance.IsMultipleMonitor)
            {
                this.LogInfo("Return, UpdateViewPort: IsMultipleMonitor");
                return;
            }
            if (viewport == null)
            {
                this.CleanViewPort();
                this.LogInfo("Return, UpdateViewPort: viewport is null");
                return;
            }

            if (ViewPort == null)
            {
                this.InitViewPort(viewport);
            }
            else if (!ViewPort.CompareViewModelSouce(viewport))
            {
                this.CleanViewPort(false);
                this.InitViewPort(viewport);
            }
        }
        private void ExpandButton_Click(object sender, RoutedEventArgs e)
        {
            // Expand and Collapse switch the controller between the 2x and 1x sizes and record the
            // choice.
            this.ViewModel?.ViewModelController.setSize(EIconSize.EIconSize2x);
            ThumbnailTracking.SetSize2X(); 
        }
        private void CollapseButton_Click(object sender, RoutedEventArgs e)
        {
            this.ViewModel?.ViewModelController.setSize(EIconSize.EIconSize1x);
            ThumbnailTracking.SetSize1X();
        }

        /// <summary>
        /// Minimize and its counterpart toggle the controller's visibility flag.
        /// </summary>
        private void MinimizeButton_Click(object sender, RoutedEventArgs e)
        {
            this.ViewModel?.ViewModelController.setIsVisible(false);
            ThumbnailTracking.Minimize();
        }

        private void MinimizeExpandButton_Click(object sender, RoutedEventArgs e)
        {
            this.ViewModel?.ViewModelController.setIsVisible(true);
            ThumbnailTracking.Expand();
        }

        /// <summary>
        /// Pressing the grid shows the buttons and cancels the countdown; releasing it restarts the
        /// countdown.
        /// </summary>
        private void ThumbnailTouchButtonsGrid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            _dispatcherTimer.Stop();
            IsHideButton = false;
        }

        private void ThumbnailTouchButtonsGrid_MouseUp(object sender, MouseButtonEventArgs e)
        {
            StartCountDownToHideButtons();
        }

        /// <summary>
        /// Stopping before Start makes every call restart the full five seconds instead of
        /// continuing a running interval.
        /// </summary>
        private void StartCountDownToHideButtons()
        {
            _dispatcherTimer.Stop();
            _dispatcherTimer.Start();
        }

        /// <summary>
        /// Stopping inside Tick makes each countdown fire once.
        /// </summary>
        private void DispatcherTimer_Tick(object sender, System.EventArgs e)
        {
            _dispatcherTimer.Stop();
            IsHideButton = true;
        }

        private void UpdateSize()
        {
            // Bounds are set at the origin with the actual size truncated to int, so a width of
            // 320.7 becomes 320. This targets the controller's ThumbnailViewPort, not the local
            // wrapper.
            this.ViewModel?.ViewModelController.ThumbnailViewPort?.updateBounds(0, 0, (int)ActualWidth, (int)ActualHeight);
        }

        /// <summary>
        /// The buttons start visible and hide five seconds after the grid loads.
        /// </summary>
        private void ThumbnailTouchButtonsGrid_Loaded(object sender, RoutedEventArgs e)
        {
            StartCountDownToHideButtons();
        }

        private void ViewModel_OnNoNetworkConnection()
        {
            this.ShowNoInternetDialog();
        }

        /// <summary>
        /// Reuses a dialog already held in the field, otherwise creates one with localized title
        /// and message.
        /// </summary>
        private void ShowNoInternetDialog()
        {
            if (this.noInternetDialog is null)
            {
                this.noInternetDialog = DialogUtil.GetSimpleDialog(I18NKeys.NoInternetConnection.GetLocalizationString(), I18NKeys.NoInternetConnectionMessage.GetLocalizationString());
            }
            this.noInternetDialog.ShowDialog();
            this.noInternetDialog = null;
        }

        private void CloseNoInternetDialog()
        {
            if (this.noInternetDialog is null)
            {
                return;
            }
            this.noInternetDialog.Close();
            this.noInternetDialog = null;
        }

        /// <summary>
        /// ViewPort is read once into a local, so the null check and the updates use the same
        /// instance even if it is replaced meanwhile.
        /// </summary>
        private void VideoView_OnVideoRendered(object sender, bool isHardwareDecoder)
        {
            var viewPort = this.ViewPort;
            if (viewPort != null)
            {
                var logTransInfo = new LogTransInfo();
                this.LogInfo($"Start,{nameof(viewPort.IsHardwareDecoder)}={isHardwareDecoder}", logTransInfo);

                viewPort.IsHardwareDecoder = isHardwareDecoder;
                viewPort.ViewPortHasVideoManager.OnVideoRendered(logTransInfo);

                this.LogInfo("End", logTransInfo);
            }
        }

        /// <summary>
        /// The new LogTransInfo is built from the event's own, and e.Data is the has-video flag
        /// passed to the renderer.
        /// </summary>
        private void ParticipantViewModel_OnHasVideoChanged(object sender, Common.Models.TransEntity<bool> e)
        {
            var logTransInfo = new LogTransInfo(e.LogTransInfo);
            this.LogInfo("Start", logTransInfo);

            this.thumbnailRender?.SetVideoState(logTransInfo, e.Data);

            this.LogInfo("End", logTransInfo);
        }

        private void ParticipantView_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            this.thumbnailRender?.SetSizeChanged(e.NewSize.Width, e.NewSize.Height);
        }

        /// <summary>
        /// Lets the container re-evaluate its placement when the thumbnail content changes size.
        /// </summary>
        private void ThumbnailContent_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            this.Container.OnContentSizeChanged();
        }
    }

    public class ThumbnailTouchBase : RoomsViewLifecycle<TsThumbnailViewModel>
    {
    }

    public class TsThumbnailViewModel : ViewModelBase<UITsThumbnailViewModel>
    {
    }
}
