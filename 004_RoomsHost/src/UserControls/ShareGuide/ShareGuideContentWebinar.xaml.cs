/*
 * Code-behind for the webinar share-guide page.
 */
using RoomsHost.UserControls.Base;

namespace RoomsHost.UserControls.ShareGuide;

public partial class ShareGuideContentWebinar : RoomsUserControlBase
{
    public ShareGuideContentWebinar()
    {
        InitializeComponent();
    }
}
