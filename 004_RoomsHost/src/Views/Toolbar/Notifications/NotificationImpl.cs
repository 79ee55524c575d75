/*
 * Shows a toolbar notification as a popup that slides in and sits above or below its target,
 * depending on which half of the available height the target's center is in. ShowToElement stores
 * an element that the placement callback then centers the popup against. Each IsOpen assignment is
 * passed on through NotificationIsOpenChanged.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using RoomsHost.Tracking;
using RoomsHost.Utils;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Tracing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace RoomsHost.Views.Toolbar.Notifications
{
    public class NotificationImpl<TPanelTemplateType> : ToolbarPopup<TPanelTemplateType>, INotification where TPanelTemplateType : Visual
    {
        private FrameworkElement _frameworkElement;
        public NotificationImpl(FrameworkElement owner, string ownerLogKeyword, object dataContext = null) : base(owner, ownerLogKeyword, dataContext)
        {
            StaysOpen = true;
            PopupAnimation = PopupAnimation.Slide;
        }
        public void ShowToElement(FrameworkElement frameworkElement)
        {
            _frameworkElement = frameworkElement;
            // Stores the element before the base resets placement, so the callback can read it.
            ResetPopupPlacement();
        }

        protected override Point PopupPlacementCallback(Size limitSize, Size popupSize, Rect targetBounds, Point offset)
        {
            // Centers the popup over the target: a 200-wide popup on a 100-wide target gives x =
            // -50.
            var x = -(popupSize.Width - targetBounds.Width) / 2;

            if (_frameworkElement != null)
            {
                var bounds = VisualTreeUtil.GetFrameworkElementBounds(_frameworkElement);
                var width = 330;
                // Centers the popup on a 330-wide span that starts at the element's left edge,
                // after subtracting how far the target's X is from the element's X.
                x = -(popupSize.Width - width) / 2 - (targetBounds.X - bounds.X);
            }

            var placement = new Point(x, -popupSize.Height - offset.Y);

            // If the target's center is in the top half of limitSize, the popup goes below the
            // target instead of above it.
            if (targetBounds.Top + targetBounds.Height / 2 <= limitSize.Height / 2)
            {
                placement = new Point(x, targetBounds.Height + offset.Y);
            }

            return placement;
        }

        public event EventHandler<bool> NotificationIsOpenChanged;

        public override bool IsOpen
        {
            get => base.IsOpen;
            set
            {
                base.IsOpen = value;
                // Raised on every set, even when the value is unchanged.
                NotificationIsOpenChanged?.Invoke(this, value);
            }
        }
    }
}
