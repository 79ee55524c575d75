/*
 * Code-behind for the browser share-guide page.
 */
namespace RoomsHost.UserControls.ShareGuide;

public partial class ShareGuideContentBrowser : ShareGuideContentBaseControl
{
    public ShareGuideContentBrowser()
    {
        InitializeComponent();
    }
}
