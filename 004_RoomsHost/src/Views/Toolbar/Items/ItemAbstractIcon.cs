/*
 * Adds an abstract icon resource key to the generic toolbar item, for items that show an image.
 */
using RoomsHost.Common.Enums;
using System.Windows.Media;

namespace RoomsHost.Views.Toolbar.Items;

public abstract class ItemAbstractIcon<TItemTemplateType, TViewModel> : ItemAbstract<TItemTemplateType, TViewModel> where TItemTemplateType : Visual where TViewModel : class
{
    public abstract DrawingImageResourceKey IconImageSource { get; }

    public ItemAbstractIcon(int index) : base(index) { }
}
