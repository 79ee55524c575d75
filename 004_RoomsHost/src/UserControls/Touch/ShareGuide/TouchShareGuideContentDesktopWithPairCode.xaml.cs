/*
 * A share-guide content view for the desktop-with-pair-code case, which loads its XAML and passes
 * visibility changes of its loading element to the base class handler.
 */
using System.Windows;
using System.Windows.Controls;

namespace RoomsHost.UserControls.Touch.ShareGuide
{
    /// <summary>
    /// TouchShareGuideContentDesktopWithPairCode.xaml 的交互逻辑
    /// </summary>
    public partial class TouchShareGuideContentDesktopWithPairCode : TouchShareGuideContentBase
    {
        public TouchShareGuideContentDesktopWithPairCode()
        {
            InitializeComponent();
        }

        private void Loading_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ControlVisibleChanged(sender, e);
        }
    }
}
