/*
 * Code-behind for the desktop share-guide page with a pair code.
 */
namespace RoomsHost.UserControls.ShareGuide;

public partial class ShareGuideContentDesktopWithPairCode : ShareGuideContentBaseControl
{
    public ShareGuideContentDesktopWithPairCode()
    {
        InitializeComponent();
    }
}
