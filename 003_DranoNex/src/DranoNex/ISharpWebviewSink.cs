namespace DranoNex;

/// <summary>
/// Lets the view model control the platform web view from shared code.
/// </summary>
public interface ISharpWebviewSink
{
    void executeScript(string command);
    // Only for windows
    void addHostObjectToScript(string sobject, long hobject);
    void startNavigate(string url);
    // Only for windows
    void stopNavigate();
}
