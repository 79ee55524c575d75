/*
 * A toolbar panel that creates its data template and has a settable selected flag.
 */
using System.Windows;

namespace RoomsHost.Views.Toolbar.Panels
{
    public interface IPanel
    {
        DataTemplate CreateDataTemplate();

        bool IsSelected { get; set; }
    }
}
