/*
 * Base for the touch share-guide pages. It exposes RoomName, kept equal to the application's user
 * display name, and a helper that spins a loading image while it is visible. The display-name
 * subscription is made in the constructor and removed on the first Unloaded. The spin animation is
 * built when the image becomes visible and thrown away when it is hidden.
 */
using RoomsHost.I18N;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using RoomsHost.UserControls.Base;
using RoomsHost.Utils;
using System;
using System.Windows.Threading;


namespace RoomsHost.UserControls.Touch.ShareGuide
{
    public class TouchShareGuideContentBase : RoomsUserControlBase
    {
        #region Dependency Property
        public static readonly DependencyProperty RoomNameProperty =
            DependencyProperty.Register(nameof(RoomName), typeof(string), typeof(TouchShareGuideContentBase), new PropertyMetadata(string.Empty));
        #endregion

        /// <summary>
        /// Animation for the image that last became visible; null while none is shown.
        /// </summary>
        private Storyboard _storyboard;

        public string RoomName
        {
            get => (string)GetValue(RoomNameProperty);
            set => SetValue(RoomNameProperty, value);
        }

        public TouchShareGuideContentBase()
        {
            // Seeded from the current name so the property has a value before the first update
            // event.
            RoomName = RoomsApplication.Instance.UserDisplayName;
            RoomsApplication.Instance.UserDisplayNameUpdated += UserDisplayNameUpdated;
            this.Unloaded += ShareGuideContentBaseControl_Unloaded;
            base.LogWarn("[constructor]!");
        }

        private void ShareGuideContentBaseControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // Both subscriptions end on the first Unloaded. Only the constructor subscribes, so a
            // page shown again after unloading keeps its last RoomName.
            RoomsApplication.Instance.UserDisplayNameUpdated -= UserDisplayNameUpdated;
            this.Unloaded -= ShareGuideContentBaseControl_Unloaded;
            base.LogWarn("[Unloaded]!");
        }

        private void UserDisplayNameUpdated(string obj)
        {
            // Reads the name from the application rather than from the event argument.
            RoomName = RoomsApplication.Instance.UserDisplayName;
            base.LogWarn("roomName:" + RoomName);
        }

        /// <summary>
        /// Acts only when the sender is an Image. The animation path treats the image's
        /// RenderTransform as a RotateTransform and turns its Angle to 360 once per second,
        /// forever.
        /// </summary>
        public void ControlVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (sender is Image image)
            {
                if (e.NewValue is bool visible)
                {
                    if (visible)
                    {
                        if (_storyboard is null)
                        {
                            _storyboard = new Storyboard();
                            var doubleAnimation = new DoubleAnimation
                            {
                                To = 360.0,
                                Duration = TimeSpan.FromSeconds(1),
                                RepeatBehavior = RepeatBehavior.Forever
                            };
                            Storyboard.SetTarget(doubleAnimation, image);
                            Storyboard.SetTargetProperty(doubleAnimation, new PropertyPath("(Image.RenderTransform).(RotateTransform.Angle)"));
                            _storyboard.Children.Add(doubleAnimation);
                        }
                        _storyboard?.Begin();
                    }
                    else
                    {
                        // Stopped and dropped, so the next show builds a new storyboard.
                        _storyboard?.Stop();
                        _storyboard = null;
                    }
                }
            }
        }
    }
}
