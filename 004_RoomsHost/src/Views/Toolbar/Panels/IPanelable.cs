/*
 * Marks a type that exposes an IPanel.
 */
namespace RoomsHost.Views.Toolbar.Panels
{
    public interface IPanelable
    {
        IPanel Panel { get; }
    }
}
