/*
 * Picks a toolbar item's template by asking an ItemAbstract to build its own DataTemplate; any
 * other item, including null, gets one shared empty template.
 */
using RoomsHost.Views.Toolbar.Items;
using System.Windows;
using System.Windows.Controls;

namespace RoomsHost.Views.Toolbar
{
    public class ToolbarItemTemplateSelector : DataTemplateSelector
    {
        private static DataTemplate Empty { get; } = new DataTemplate();
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item is ItemAbstract itemData)
            {
                return itemData.CreateDataTemplate();
            }
            return Empty;
        }
    }
}
