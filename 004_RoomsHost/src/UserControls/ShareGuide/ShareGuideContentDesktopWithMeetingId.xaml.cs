/*
 * Code-behind for the share-guide page showing a meeting ID.
 */
namespace RoomsHost.UserControls.ShareGuide;

public partial class ShareGuideContentDesktopWithMeetingId : ShareGuideContentBaseControl
{
    public ShareGuideContentDesktopWithMeetingId()
    {
        InitializeComponent();
    }
}
