using System.Runtime.InteropServices;
using System.ComponentModel;

namespace Ixvalin.ViewModels;
/// <summary>
/// View Model of breakout room info, which extends MVC's Model class
/// The info may be inflated by background thread from various sources.
/// Currently it updates info from meeting service, meeting action service and staging service.
/// </summary>
public partial interface IBreakoutRoomViewModel : INotifyPropertyChanged, IModel
{
    /// <summary>
    /// Carries the same data that BRAutoCloseData and getBRAutoCloseData return.
    /// </summary>
    public delegate void OnBRAutoCloseDataDelegate(AutoCloseDataOfBR BRAutoCloseData);
    AutoCloseDataOfBR BRAutoCloseData { get; }
    /// <summary>
    /// Notify that prelaunch phase status is updated.
    /// </summary>
    event OnBRAutoCloseDataDelegate OnBRAutoCloseData;

    /// <summary>
    /// Re-declared with new so the interface exposes its own PropertyChanged.
    /// </summary>
    new event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Pairs with clean; the auto-close data is filled in only after initialize.
    /// </summary>
    void initialize();
    void clean();
    void setDelegate(IBreakoutRoomViewModelControllerDelegate @delegate);

    /// <summary>
    /// Get whether enable auto close
    /// </summary>
    /// <returns>
    /// return true to enable auto close
    /// </returns>
    [return: MarshalAs(UnmanagedType.U1)]
    Boolean enableBRAutoClose();
    /// <summary>
    /// Get whether enable auto close count down
    /// </summary>
    /// <returns>
    /// return true to enable auto close count down
    /// </returns>
    [return: MarshalAs(UnmanagedType.U1)]
    Boolean enableBRCountDown();
    /// <summary>
    /// Returns the same value as the BRAutoCloseData property.
    /// </summary>
    AutoCloseDataOfBR getBRAutoCloseData();

}
