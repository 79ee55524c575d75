namespace DranoNex;

/// <summary>
/// Receives what's new display changes, from slim to full screen, and slide changes.
/// </summary>
public interface IRoomWhatsNewViewModelSink
{
    /// <summary>
    /// Called whats new slim display or not
    /// </summary>
    /// <param name="isDisplay">If true display whas new, else hide whats new</param>
    void onWhatsNewSlimDisplayChanged(bool isDisplay);
    /// <summary>
    /// Called whats new full screen or normal
    /// </summary>
    /// <param name="isFull">If true the whats new is full true. Else the whats new is normal</param>
    void onWhatsNewFullScreenChanged(bool isFull);
    /// <summary>
    /// Call begin new index changed.
    /// Coudd only happen when whats new full screen,using this slide full screen whats new.
    /// </summary>
    /// <param name="index">The whats new index</param>
    void onWhatsNewFullScreenIndexChanged(int index);

}

/// <summary>
/// Serves the slim and full screen what's new pages and tracks which one is showing.
/// </summary>
public interface IRoomWhatsNewViewModelNative
{
    /// <summary>
    /// Add whats new sink
    /// </summary>
    /// <param name="sink">Whats new sink.</param>
    void addSink(IRoomWhatsNewViewModelSink sink);
    /// <summary>
    /// Remove whats new sink
    /// </summary>
    /// <param name="sink">Whats new sink.</param>
    void removeSink(IRoomWhatsNewViewModelSink sink);
    /// <summary>
    /// Call this API if user start or request peform whats new screen.
    /// </summary>
    void init();
    /// <summary>
    /// Counterpart of init; call it when the what's new screen is torn down.
    /// </summary>
    void clean();
    /// <summary>
    /// Provide whats new slim url.
    /// </summary>
    string getWhatsNewSlimUrl();
    /// <summary>
    /// Provide whats new full url.
    /// </summary>
    string getWhatsNewFullUrl();
    /// <summary>
    /// If is whats new is displaying current time.
    /// </summary>
    bool isWhatsNewDisplay();
    /// <summary>
    /// If is whats new full screen display.
    /// </summary>
    bool isWhatsNewFullScreen();
    /// <summary>
    /// Provide whats new url in full screen with index using for slide whats new screen.
    /// </summary>
    string getWhatsNewFullUrlWithIndex(int index);
    /// <summary>
    /// If whats new full screen, the index is not -1
    /// if whats new normal, the index is -1
    /// </summary>
    int getWhatsNewFullScreenIndex();
    /// <summary>
    /// Pseudo whats new slim daisplay or not.
    /// </summary>
    void setWhatsNewPseudo(bool pseudo);
}
