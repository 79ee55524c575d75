/*
 * Shows a loading message over shared content, picking the text from the bound share view-port
 * model's participant and whiteboard state. The text is refreshed when the ShareViewPortViewModel
 * dependency property receives a ShareViewPortViewModel. It is also refreshed whenever the meeting
 * controller reports a participant update that concerns the sharing participant. The controller
 * subscription lasts from OnInitialize to OnClean, so those two calls must run as a pair.
 */
using Ixvalin.Controllers;
using RoomsHost.Common;
using RoomsHost.Common.Extensions;
using RoomsHost.I18N;
using static RoomsHost.Service.ServiceCenter;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.Render;
using RoomsHost.ViewModels.Meeting;
using RoomsHost.ViewModels.ViewPortViewModel;
using RoomsHost.Views.Bases;
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.Wpf;

namespace RoomsHost.UserControls
{
    /// <summary>
    /// ShareContentLoadingMask.xaml 的交互逻辑
    /// </summary>
    public partial class ShareContentLoadingMask : RoomsUserControl
    {
        /// <summary>
        /// Registered with a change callback, so binding a new view model refreshes the mask text
        /// at once.
        /// </summary>
        public static readonly DependencyProperty ShareViewPortViewModelProperty =
            DependencyProperty.Register("ShareViewPortViewModel", typeof(BaseShareViewPortViewModel), typeof(ShareContentLoadingMask),
               new PropertyMetadata(null, UpdateShareViewPortViewModel));

        public ShareContentLoadingMask()
        {
            InitializeComponent();
        }

        public BaseShareViewPortViewModel ShareViewPortViewModel
        {
            get => (BaseShareViewPortViewModel)GetValue(ShareViewPortViewModelProperty);
            set => SetValue(ShareViewPortViewModelProperty, value);
        }

        private static void UpdateShareViewPortViewModel(DependencyObject sender, DependencyPropertyChangedEventArgs eventArgs)
        {
            // Only a ShareViewPortViewModel instance triggers a refresh; setting null or another
            // BaseShareViewPortViewModel subtype leaves the current text unchanged.
            if (sender is not ShareContentLoadingMask omControl || eventArgs.NewValue is not ShareViewPortViewModel vm)
            {
                return;
            }

            omControl.UpdateDisplay();
        }

        protected override void OnInitialize(LogTransInfo logTransInfo)
        {
            base.OnInitialize(logTransInfo);

            // Subscribed here and removed in OnClean; without the removal the controller would
            // keep referencing this control and calling it after cleanup.
            RoomsBeldavoMeetingService.Controller.OnParticipantInfoUpdated += OnParticipantInfoUpdated;
        }

        protected override void OnClean(LogTransInfo logTransInfo)
        {
            RoomsBeldavoMeetingService.Controller.OnParticipantInfoUpdated -= OnParticipantInfoUpdated;

            base.OnClean(logTransInfo);
        }

        private void OnParticipantInfoUpdated(long modelId, string pId)
        {
            LogInfo($"Start,modelId={modelId},pId={pId}");
            if (ShareViewPortViewModel is null)
            {
                LogInfo($"Return,ShareViewPortViewModel is null");
                return;
            }
            ParticipantViewModel participant = ShareViewPortViewModel.ViewPortParticipant;
            if (participant is null)
            {
                LogInfo($"Return,ParticipantViewModel is null");
                return;
            }

            // Returns only when both identifiers differ, so a match on either ModelId or PId
            // refreshes; for example, the same ModelId with another PId still updates.
            if (participant.ModelId != modelId && !participant.PId.Equals(pId))
            {
                LogInfo($"Return,ParticipantViewModel ModelId={participant.ModelId},PId={participant.PId}");
                return;
            }
            UpdateDisplay();
            LogInfo($"End");
        }
        private void UpdateDisplay()
        {
            LogInfo("Start");
            if (ShareViewPortViewModel is null)
            {
                LogError($"ShareViewPortViewModel is null");
                return;
            }

            ParticipantViewModel participant = ShareViewPortViewModel.ViewPortParticipant;
            if (participant is null)
            {
                LogError($"ParticipantViewModel is null");
                return;
            }


            bool isMe = participant.IsMe;

            string displayName = participant.DisplayName;
            bool isWhiteBoardShare = ShareViewPortViewModel.IsWhiteboardSharing;

            string logText;

            // Whiteboard state is checked before IsMe, so a local user sharing a whiteboard still
            // gets the plain ShareContentWaitLoading text rather than the sender text.
            if (isWhiteBoardShare)
            {
                //共享了白板，不带formatParam
                textBlockWithDisplayName.UpdateText(I18NKeys.ShareContentWaitLoading);
                logText = "Show Whiteboard sharing";
            }
            else if (isMe)
            {
                textBlockWithDisplayName.UpdateText(I18NKeys.ShareContentWaitLoadingMaskForSender);
                logText = "FFS ON,Show ShareContentWaitLoadingMaskForSender";
            }
            else
            {
                // Viewers see text formatted with the sharer's display name; the sender and
                // whiteboard branches pass no format parameter.
                textBlockWithDisplayName.UpdateTextWithFormatParam(I18NKeys.ShareContentWaitLoadingMaskForViewer, displayName);
                logText = "FFS ON,Show ShareContentWaitLoadingMaskForViewer";
            }
            // The display name goes through SensitiveDesensitization before it reaches the log.
            LogInfo($"End,{logText},IsMe={isMe},displayName={displayName.SensitiveDesensitization()},isWhiteBoardShare={isWhiteBoardShare}");
        }
    }
}
