/*
 * Marks a type that exposes an IPopup.
 */
namespace RoomsHost.Views.Toolbar.Popups
{
    public interface IPopupable
    {
        IPopup Popup { get; }
    }
}
