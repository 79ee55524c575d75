namespace Ixvalin.Controllers;
/// <summary>
/// Controller for Share action ui management.
/// </summary>
public partial interface IShareActionUiController : IModel
{
    /// <summary>
    /// Pairs with clean; show and close requests only take effect between the two.
    /// </summary>
    void initialize();
    void clean();
    /// <summary>
    /// Pass null to detach the current delegate.
    /// </summary>
    void setDelegate(IShareActionUiControllerDelegate? @delegate);
    /// <summary>
    /// Display a share guide delivered by Kangaroo services and onExpire will be called when the dialog closed due to a scheduled outdated delay.
    /// Please notice that this would not caused the shutdown of an active share. 
    /// Developer should enqueue a closeShareGuide through MAIN since there could be an already opened guide dialog.
    /// </summary>
    /// <param name="tab">The action ui type.</param>
    void showShareGuide(EShareGuideTab tab);
    /// <summary>
    /// Notify client to close the on-going share guide dialog
    /// </summary>
    void closeShareGuide();

}
