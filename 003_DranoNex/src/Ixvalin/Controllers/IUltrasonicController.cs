namespace Ixvalin.Controllers;
/// <summary>
/// Controller for ultrasonic management.
/// </summary>
public partial interface IUltrasonicController : IModel
{
    /// <summary>
    /// source names the component that raised the error, so one error value can be told apart by
    /// where it came from.
    /// </summary>
    public delegate void OnUltrasonicErrorDelegate(String source, EUltrasonicError error);
    public delegate void OnUltrasonicStateChangedDelegate(EUltrasonicState state);
    /// <summary>
    /// Notify the client that an ultrasonic error occurred.
    /// </summary>
    event OnUltrasonicErrorDelegate OnUltrasonicError;
    /// <summary>
    /// Notify the client that ultrasonic state was updated.
    /// </summary>
    event OnUltrasonicStateChangedDelegate OnUltrasonicStateChanged;

    /// <summary>
    /// Set the provider before start, because start runs ultrasonic through that provider.
    /// </summary>
    void initialize();
    void clean();
    void setDelegate(IUltrasonicControllerDelegate @delegate);
    void setUltrasonicProvider(UltrasonicProvider provider);
    /// <summary>
    /// start and stop return nothing; watch OnUltrasonicStateChanged or call getState to learn the
    /// resulting state.
    /// </summary>
    void start();
    void stop();
    EUltrasonicState getState();
}
