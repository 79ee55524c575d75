/*
 * Extends the base in-meeting control panel view model with read-only mute-status passthroughs, a
 * locally set whiteboard flag, and a way for callers to force a ParticipantCount change
 * notification.
 */
using CommunityToolkit.Mvvm.Messaging;
using DranoNex;
using DranoNex.ViewModels;
using static RoomsHost.Common.Services.CommonServiceCenter;
using RoomsHost.Event;
using RoomsHost.Utils;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.MVVM;
using RoomsHost.Utils.Threading;
using System.Windows;

namespace RoomsHost.ViewModels.Toolbar
{
    public class ToolbarViewModel : TsInMeetingControlPanelViewModel
    {
        ~ToolbarViewModel()
        {
        }

        public ToolbarViewModel() : base()
        {
        }

        /// <summary>
        /// The hiding property forwards reads to the base and discards every write, so bindings
        /// cannot change the mute state.
        /// </summary>
        public new bool AudioMuteStatus
        {
            get => base.AudioMuteStatus;
            set { }
        }

        public new bool VideoMuteStatus
        {
            get => base.VideoMuteStatus;
            set { }
        }

        public bool IsWhiteboardStarted { get; set; }

        public void UpdateIsWhiteboardStarted(bool istarted)
        {
            // The auto-property raises no change notification, so bound views will not see this
            // update on their own.
            IsWhiteboardStarted = istarted;
            Log.Instance.Info($"[ToolbarViewModel]<{this.GetHashCode()}><Whiteboard> update Whiteboard istarted:{istarted}!");
        }

        public void UpdateParticipantCount()
        {
            // Raises the notification through the base, so bindings re-read the base's
            // ParticipantCount.
            this.raise_PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(nameof(this.ParticipantCount)));
        }
    }
}
