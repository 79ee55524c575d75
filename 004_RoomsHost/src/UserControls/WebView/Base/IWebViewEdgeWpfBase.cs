/*
 * Extends the Edge web view base with BeginInit and EndInit for WPF.
 */
namespace RoomsHost.UserControls.WebView.Base
{
    public interface IWebViewEdgeWpfBase : IWebViewEdgeBase
    {
        void BeginInit();

        void EndInit();
    }
}
