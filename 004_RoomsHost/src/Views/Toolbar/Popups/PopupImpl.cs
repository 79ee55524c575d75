/*
 * Toolbar popup that reports every IsOpen assignment to subscribers through PopupIsOpenChanged.
 */
using System;
using System.Windows;
using System.Windows.Media.Effects;

namespace RoomsHost.Views.Toolbar.Popups
{
    public class PopupImpl<TPopupTemplateType> : ToolbarPopup<TPopupTemplateType>, IPopup
        where TPopupTemplateType : System.Windows.Media.Visual
    {
        public event EventHandler<bool> PopupIsOpenChanged;
        public override bool IsOpen
        {
            get => base.IsOpen;
            // The base value is set first, then the event fires with the assigned value, even when
            // it matches the previous one.
            set
            {
                base.IsOpen = value;
                PopupIsOpenChanged?.Invoke(this, value);
            }
        }

        public PopupImpl(FrameworkElement owner, string ownerLogKeyword, object dataContext = null)
            : base(owner, ownerLogKeyword, dataContext)
        {
        }
    }
}
