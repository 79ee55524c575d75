using DranoNex;

namespace RoomsHost.Event
{
    /// <summary>
    /// Posts UI events; isHidden is passed with each event so the caller decides per event.
    /// </summary>
    public interface IRoomsUiEventHandler
    {
        /// <summary>
        /// 发送一个事件
        /// </summary>
        /// <param name="uiEvent"></param>
        /// <param name="isHidden"></param>
        void PostEvent(RoomsUiEvent uiEvent, bool isHidden);
    }
}
