/*
 * A toolbar item that reacts to a click through OnClick.
 */
namespace RoomsHost.Views.Toolbar.Items
{
    public interface IButtonItem
    {
        void OnClick();
    }
}
