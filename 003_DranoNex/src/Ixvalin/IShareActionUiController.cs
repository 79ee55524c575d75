/*
 * Declares a UI model that opens a share guide on a chosen tab and closes it.
 */
namespace Ixvalin;

public interface IShareActionUiController
{
    void initialize();
    void clean();
    void setDelegate(IShareActionUiControllerDelegate @delegate);
    void showShareGuide(EShareGuideTab tab);
    void closeShareGuide();
}
