/*
 * Adds only a RadioGroupName, which each concrete subclass supplies, to the toggleable icon-text
 * item; no other behaviour changes.
 */
using RoomsHost.Common.Enums;
using RoomsHost.I18N;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Media;

namespace RoomsHost.Views.Toolbar.Items
{
    public abstract class ItemAbstractIconTextRadioable<TItemTemplateType, TViewModel> : ItemAbstractIconTextToggleable<TItemTemplateType, TViewModel>
        where TItemTemplateType : Visual
        where TViewModel : class
    {
        public abstract string RadioGroupName { get; }

        protected ItemAbstractIconTextRadioable(int index) : base(index)
        {
        }
    }
}
