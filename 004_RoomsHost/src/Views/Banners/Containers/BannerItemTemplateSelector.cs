/*
 * Lets each banner item pick its own WPF template: a BannerItemAbstract supplies its DataTemplate,
 * and any other item gets null.
 */
using System.Windows;
using System.Windows.Controls;
using RoomsHost.Views.Banners.Items;

namespace RoomsHost.Views.Banners.Containers;

public class BannerItemTemplateSelector : DataTemplateSelector
{
    public override DataTemplate? SelectTemplate(object item, DependencyObject container)
    {
        if (item is BannerItemAbstract itemAbstract)
        {
            return itemAbstract.DataTemplate;
        }
        return null;
    }
}
