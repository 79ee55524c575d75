/*
 * Base for managers tied to one display. BindDisplayInfo records the device id, gets the display
 * index and primary flag through the window manager, and then lets the subclass react. Once an id
 * is bound, KeyWord grows to include the display.
 */
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.Manager;

namespace RoomsHost.Utils.Base;

public abstract class RoomsManagerBase : RoomsBaseClass
{
    public string DeviceId { get; private set; } = string.Empty;
    public int DisplayIndex { get; private set; } = 9;

    public bool IsPrimaryWindow { get; private set; } = false;

    /// <summary>
    /// Uses the same format as RoomsBaseWindow.KeyWord, for example "Mgr&lt;5&gt;-0_False" once an
    /// id is bound.
    /// </summary>
    public override string KeyWord
    {
        get
        {
            if (!string.IsNullOrEmpty(DeviceId))
            {
                return $"{TypeName}<{HashCode}>-{DisplayIndex}_{IsPrimaryWindow}";
            }
            return $"{TypeName}<{HashCode}>";
        }
    }
    // RoomsBaseWindow里面实现过
    protected void UpdateDeviceId(string deviceId)
    {
        DeviceId = deviceId;
        DisplayIndex = IOC.WindowManager.GetDisplayIndex(DeviceId);
        IsPrimaryWindow = IOC.WindowManager.IsPrimaryWindow(DeviceId);
    }

    public void BindDisplayInfo(LogTransInfo logTransInfo, string deviceId)
    {
        LogTransInfo subLogTransInfo = new LogTransInfo(logTransInfo);
        // The Start line is logged before the id is updated, so it carries the old prefix. The
        // hook's lines and the End line carry the new one.
        LogInfo($"Start", subLogTransInfo);
        UpdateDeviceId(deviceId);
        // The hook runs after DeviceId, DisplayIndex and IsPrimaryWindow are all set.
        OnBindDisplayInfo(subLogTransInfo, deviceId);
        LogInfo($"End", subLogTransInfo);
    }

    protected abstract void OnBindDisplayInfo(LogTransInfo logTransInfo, string deviceId);
}
