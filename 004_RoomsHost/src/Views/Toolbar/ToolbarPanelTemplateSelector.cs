/*
 * Chooses the template for an item's attached panel: only an ItemAbstract that also implements
 * IPanelable has one, and any other item falls back to a shared empty template.
 */
using RoomsHost.Views.Toolbar.Items;
using RoomsHost.Views.Toolbar.Panels;
using System.Windows;
using System.Windows.Controls;

namespace RoomsHost.Views.Toolbar
{
    public class ToolbarPanelTemplateSelector : DataTemplateSelector
    {
        private static DataTemplate Empty { get; } = new DataTemplate();
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (HasPanel(item))
            {
                if (item is IPanelable itemData)
                {
                    // A null Panel also falls back to the empty template.
                    return itemData.Panel?.CreateDataTemplate() ?? Empty;
                }
            }

            return Empty;
        }

        public static bool HasPanel(object item)
        {
            if (item is ItemAbstract itemData)
            {
                if (itemData is IPanelable hasPanelItem)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
