/*
 * A share guide tab strip that marks one of five tab items as selected from ShareType and shows or
 * hides tabs, and the whole strip, from three visibility properties. Each property change callback
 * first updates the items, then UpdateVisible recomputes whether the control itself is shown.
 * Showing the wirelessly tab hides the desktop and browser tabs and rebinds the HDMI and camera
 * titles to alternate keys. Width changes on tabGrid re-run the alignment check, so the strip is
 * left-aligned when wider than its border and centered otherwise. Clean removes that width
 * listener.
 */
using RoomsHost.Common.Models;
using RoomsHost.I18N;
using RoomsHost.Utils.Logger;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace RoomsHost.UserControls.ShareGuide
{
    /// <summary>
    /// Interaction logic for ShareGuideTab.xaml
    /// </summary>
    public partial class ShareGuideTab : UserControl
    {
        public UIShareGuideType ShareType
        {
            get { return (UIShareGuideType) GetValue(ShareTypeProperty); }
            set { SetValue(ShareTypeProperty, value); }
        }
        /// <summary>
        /// The callback runs only when the value changes, so no item is selected until ShareType is
        /// given a value other than None.
        /// </summary>
        public static readonly DependencyProperty ShareTypeProperty =
            DependencyProperty.Register("ShareType", typeof(UIShareGuideType), typeof(ShareGuideTab), new PropertyMetadata(UIShareGuideType.None, (o,e)=>
            {
                if(o is ShareGuideTab obj)
                {
                    obj.UpdateShareType();
                }
            }));
        public ShareGuideTab()
        {
            InitializeComponent();
            // This value-changed subscription keeps a reference to this control until Clean
            // removes it.
            var dp = DependencyPropertyDescriptor
               .FromProperty(Grid.ActualWidthProperty, typeof(Grid));
            dp.AddValueChanged(tabGrid, tabGrid_ActualWidthChanged);
        }

        public Visibility ShowCameraTab
        {
            get { return (Visibility) GetValue(ShowCameraTabProperty); }
            set { SetValue(ShowCameraTabProperty,value); }
        }

        public static readonly DependencyProperty ShowCameraTabProperty =
            DependencyProperty.Register("ShowCameraTab", typeof(Visibility), typeof(ShareGuideTab), new PropertyMetadata(Visibility.Collapsed, (d, e) =>
            {
                if (d is ShareGuideTab tab)
                {
                    // The item's visibility is set before UpdateVisible so that the hide check
                    // sees the new state.
                    tab.cameraItem.Visibility = (Visibility)e.NewValue;
                    tab.UpdateVisible();
                }
            }));
        public Visibility ShowHDMITab
        {
            get { return (Visibility) GetValue(ShowHDMITabProperty); }
            set { SetValue(ShowHDMITabProperty, value); }
        }

        public static readonly DependencyProperty ShowHDMITabProperty =
            DependencyProperty.Register("ShowHDMITab", typeof(Visibility), typeof(ShareGuideTab), new PropertyMetadata(Visibility.Collapsed, (d, e) =>
            {
                if (d is ShareGuideTab tab)
                {
                    tab.hdmiItem.Visibility = (Visibility) e.NewValue;
                    tab.UpdateVisible();
                }
            }));
        public Visibility ShowWirelesslyTab
        {
            get { return (Visibility) GetValue(ShowWirelesslyTabProperty); }
            set { SetValue(ShowWirelesslyTabProperty, value); }
        }
        public static readonly DependencyProperty ShowWirelesslyTabProperty =
            DependencyProperty.Register("ShowWirelesslyTab", typeof(Visibility), typeof(ShareGuideTab), new PropertyMetadata(Visibility.Collapsed, (d, e) =>
            {
                if (d is ShareGuideTab tab)
                {
                    tab.UpdateShowTab((Visibility)e.NewValue);
                    tab.UpdateVisible();
                }
            }));

        /// <summary>
        /// Visible collapses desktop and browser and switches the HDMI and camera titles to the new
        /// keys. Collapsed or Hidden restores both tabs and the original titles, since only Visible
        /// takes the first branch.
        /// </summary>
        private void UpdateShowTab(Visibility wirelesslyVisibility)
        {
            wirelesslyItem.Visibility = wirelesslyVisibility;
            if(wirelesslyItem.Visibility == Visibility.Visible)
            {
                this.desktopItem.Visibility = Visibility.Collapsed;
                this.browserItem.Visibility = Visibility.Collapsed;
                I18NKeys.ShareGuideHDMITabNewTitle.BindingExpression(this.hdmiItem, x => x.ItemText);
                I18NKeys.ShareGuideCameraTabNewTitle.BindingExpression(this.cameraItem, x => x.ItemText);
            }
            else
            {
                this.desktopItem.Visibility = Visibility.Visible;
                this.browserItem.Visibility = Visibility.Visible;
                I18NKeys.ShareGuideHDMITabTitle.BindingExpression(this.hdmiItem, x => x.ItemText);
                I18NKeys.ShareGuideCameraTabTitle.BindingExpression(this.cameraItem, x => x.ItemText);
            }
            Log.Instance.Info($"[ShareGuide] wirelessly visibility:{wirelesslyVisibility}");
        }

        /// <summary>
        /// All five flags are cleared first, so exactly one item ends up selected. Any ShareType
        /// not matched, including None and WEBINARMEETING, falls through to desktop. Each
        /// IsSelected change raises that item's IsSelectedChanged, so the alignment handlers may
        /// run during this method.
        /// </summary>
        private void UpdateShareType()
        {
            Log.Instance.Info($"Start,{ShareType}");
            desktopItem.IsSelected = false;
            browserItem.IsSelected = false;
            cameraItem.IsSelected = false;
            hdmiItem.IsSelected = false;
            wirelesslyItem.IsSelected = false;
            if (ShareType == UIShareGuideType.Browser)
            {
                browserItem.IsSelected = true;
            }
            else if (ShareType == UIShareGuideType.Camera)
            {
                cameraItem.IsSelected = true;
            }
            else if (ShareType == UIShareGuideType.HDMI)
            {
                hdmiItem.IsSelected = true;
            }
            else if(ShareType == UIShareGuideType.WirelesslyIOS || ShareType == UIShareGuideType.WirelesslyAndroid)
            {
                wirelesslyItem.IsSelected = true;
            }
            else
            {
                desktopItem.IsSelected = true;
            }
            UpdateVisible();
            Log.Instance.Info($"End");
        }

        /// <summary>
        /// WEBINARMEETING hides the strip whatever the tab visibilities are. Otherwise the strip
        /// hides when wirelessly is Visible and neither camera nor HDMI is. For example, wirelessly
        /// Visible with camera Collapsed and HDMI Visible keeps it shown. Desktop and browser are
        /// collapsed whenever wirelessly is shown, so in the hidden case only one tab would remain.
        /// </summary>
        private void UpdateVisible()
        {
            if(this.ShareType == UIShareGuideType.WEBINARMEETING)
            {
                this.Visibility = Visibility.Collapsed;
                Log.Instance.Warn($"[ShareGuide] hide tab control with sharetype WEBINARMEETING");
            }
            else if(wirelesslyItem.Visibility == Visibility.Visible && cameraItem.Visibility != Visibility.Visible && hdmiItem.Visibility != Visibility.Visible)
            {
                this.Visibility = Visibility.Collapsed;
                Log.Instance.Warn($"[ShareGuide] hide tab control with only wirelessly tab");
            }
            else
            {
                this.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Unhooks itself from Loaded on its first run. Later it is reused as the width-change
        /// handler, where the unhook removes nothing. Example: a tabGrid 600 wide in a border 500
        /// wide aligns Left, and one 400 wide aligns Center.
        /// </summary>
        private void Grid_Loaded(object sender, RoutedEventArgs e)
        {
            this.tabGrid.Loaded -= Grid_Loaded;
            if(this.tabGrid.ActualWidth > this.border.ActualWidth)
            {
                this.tabGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            }
            else
            {
                this.tabGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            }
        }

        private void tabGrid_ActualWidthChanged(object sender, EventArgs e)
        {
            // Grid_Loaded does not read its arguments, so passing null is enough.
            Grid_Loaded(this, null);
        }

        public void Clean()
        {
            var dp = DependencyPropertyDescriptor
              .FromProperty(Grid.ActualWidthProperty, typeof(Grid));
            dp.RemoveValueChanged(tabGrid, tabGrid_ActualWidthChanged);
        }

        /// <summary>
        /// Acts only when the strip overflows its border. Camera selection aligns the strip Right
        /// instead, so alignment follows whichever of these two items was last selected.
        /// </summary>
        private void desktopItem_IsSelectedChanged(object sender, EventArgs e)
        {
            if (this.tabGrid.ActualWidth > this.border.ActualWidth && this.desktopItem.IsSelected)
            {
                this.tabGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            }
        }

        private void cameraItem_IsSelectedChanged(object sender, EventArgs e)
        {
            if (this.tabGrid.ActualWidth > this.border.ActualWidth && this.cameraItem.IsSelected)
            {
                this.tabGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            }
        }

        /// <summary>
        /// The found resource is cast to I18NKeys, so it must hold an I18NKeys value. The fixed key
        /// is used only when the lookup yields null.
        /// </summary>
        private void shareGuideTab_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if((bool)e.NewValue)
            {
                var res = this.FindResource("ShareGuideDesktopTabTitle");
                if (res == null)
                {
                    res = I18NKeys.ShareGuideTelraRioDesktopTabTitle;
                }
                this.desktopItem.ItemText = ((I18NKeys)res).GetLocalizationString();
            }
        }
    }
}
