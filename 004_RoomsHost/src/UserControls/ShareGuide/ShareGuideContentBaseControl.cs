/*
 * Keeps the bound RoomName property in step with the application's user display name for share
 * guide content controls. The constructor copies the current name and subscribes to the update
 * event. Unloaded removes both that subscription and the Unloaded handler itself, so the control
 * stops following name changes once it leaves the visual tree.
 */
using RoomsHost.Common.Extensions;
using static RoomsHost.Service.ServiceCenter;
using RoomsHost.UserControls.Base;
using RoomsHost.Utils;
using RoomsHost.Utils.Extension;
using RoomsHost.Utils.Logger;
using System.Windows;
using CommonServiceCenter = RoomsHost.Common.Services.CommonServiceCenter;

namespace RoomsHost.UserControls.ShareGuide {
    public class ShareGuideContentBaseControl : RoomsUserControlBase {
        #region [Public Properties]
        public string RoomName {
            get { return (string)GetValue(RoomNameProperty); }
            set { SetValue(RoomNameProperty, value); }
        }

        #endregion [Public Properties]

        #region [Dependency Prpperty]
        /// <summary>
        /// Defaults to an empty string until the constructor assigns the display name.
        /// </summary>
        public static readonly DependencyProperty RoomNameProperty = DependencyProperty.Register(nameof(RoomName), typeof(string), typeof(ShareGuideContentBaseControl), new PropertyMetadata(string.Empty));
        #endregion [Dependency Prpperty]

        public ShareGuideContentBaseControl() {
            RoomName = RoomsApplication.Instance.UserDisplayName;
            RoomsApplication.Instance.UserDisplayNameUpdated += UserDisplayNameUpdated;
            this.Unloaded += ShareGuideContentBaseControl_Unloaded;
            LogWarn($"[constructor]!");
        }

        private void ShareGuideContentBaseControl_Unloaded(object sender, RoutedEventArgs e) {
            RoomsApplication.Instance.UserDisplayNameUpdated -= UserDisplayNameUpdated;
            this.Unloaded -= ShareGuideContentBaseControl_Unloaded;
            LogWarn($"[Unloaded]!");
        }

        /// <summary>
        /// Ignores the event argument and rereads UserDisplayName from the application instance.
        /// </summary>
        private void UserDisplayNameUpdated(string obj) {
            this.RoomName = RoomsApplication.Instance.UserDisplayName;
            LogWarn($"roomName:{this.RoomName}");
        }
    }
}
