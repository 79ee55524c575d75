/*
 * A toolbar item with a settable checked state and a keyword.
 */
using System.Windows;
using System.Windows.Controls;

namespace RoomsHost.Views.Toolbar.Items
{
    public interface IItemCheckable
    {
        bool IsChecked { set; get; }

        string KeyWord { get; }
    }
}
