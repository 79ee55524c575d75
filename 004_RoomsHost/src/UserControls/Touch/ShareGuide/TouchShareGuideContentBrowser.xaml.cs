/*
 * Browser share-guide page. Its code only passes the loading image's visibility changes to the
 * base class, which starts or stops the spin animation.
 */
using RoomsHost.I18N;
using RoomsHost.UserControls.Base;
using RoomsHost.Utils;
using RoomsHost.Utils.Logger;
using System.Windows;

namespace RoomsHost.UserControls.Touch.ShareGuide
{
    public partial class TouchShareGuideContentBrowser : TouchShareGuideContentBase
    {
        public TouchShareGuideContentBrowser()
        {
            InitializeComponent();
        }

        private void Loading_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ControlVisibleChanged(sender, e);
        }
    }
}
