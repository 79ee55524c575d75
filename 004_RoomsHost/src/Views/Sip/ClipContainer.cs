using RoomsHost.Utils.Logger;
using RoomsHost.Utils.Render.RenderElements;
using RoomsHost.Views.Bases;

namespace RoomsHost.Views.Sip
{
    /// <summary>
    /// Holds the render locators laid over the SIP video: it clips its content to its bounds and
    /// hands its display to each locator it holds, also to one added after the display was bound.
    /// </summary>
    public class ClipContainer : RoomsUserControl
    {
        private readonly List<LocatorBase> _locators = new();

        public ClipContainer()
        {
            ClipToBounds = true;
        }

        public void AddControl(LogTransInfo logTransInfo, LocatorBase locator)
        {
            if (locator == null || _locators.Contains(locator))
            {
                return;
            }
            _locators.Add(locator);
            LogInfo($"AddControl,{locator.KeyWord},Count={_locators.Count}", logTransInfo);
            if (!string.IsNullOrEmpty(DeviceId))
            {
                locator.BindDisplayInfo(logTransInfo, DeviceId);
            }
        }

        public void RemoveControl(LogTransInfo logTransInfo, LocatorBase locator)
        {
            if (locator != null && _locators.Remove(locator))
            {
                LogInfo($"RemoveControl,{locator.KeyWord},Count={_locators.Count}", logTransInfo);
            }
        }

        protected override void OnBindDisplayInfo(LogTransInfo logTransInfo, string deviceId)
        {
            base.OnBindDisplayInfo(logTransInfo, deviceId);
            foreach (var locator in _locators)
            {
                locator.BindDisplayInfo(logTransInfo, deviceId);
            }
        }
    }
}
