/*
 * Gives toolbar items a typed view model and a DataTemplate that creates a TItemTemplateType
 * control as the item's visual.
 */
using System.Windows;
using System.Windows.Media;

namespace RoomsHost.Views.Toolbar.Items;

public abstract class ItemAbstract<TItemTemplateType, TViewModel> : ItemAbstract where TViewModel : class where TItemTemplateType : Visual
{
    public override DataTemplate CreateDataTemplate()
    {
        // The template's visual tree is a single element of TItemTemplateType, made fresh each
        // time the template is applied.
        DataTemplate dataTemplate = new()
        {
            VisualTree = new FrameworkElementFactory(typeof(TItemTemplateType))
        };
        return dataTemplate;
    }

    public virtual new TViewModel ViewModel
    {
        // The cast uses "as", so an object of another type stored through the base property reads
        // as null here.
        get => base.ViewModel as TViewModel; set
        {
            // Goes through the base setter, so OnViewModelChanged still runs.
            base.ViewModel = value;
        }
    }
    protected ItemAbstract(int index) : base(index)
    {
    }
}
