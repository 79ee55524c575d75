/*
 * Invite entry inside the More popup: clicking it selects its invite panel and records an
 * invite-entry tracking event. Its checked caption and icon equal the unchecked ones, and the
 * empty IsCheckedBindingName leaves IsChecked unbound.
 */
using RoomsHost.Common.Enums;
using RoomsHost.I18N;
using RoomsHost.Tracking;
using RoomsHost.ViewModels.Toolbar;
using RoomsHost.Views.Toolbar.Invite;
using RoomsHost.Views.Toolbar.Panels;
using System.Windows;

namespace RoomsHost.Views.Toolbar.Items
{
    // 邀请，IconTextToggleable
    public class ItemMoreInvite : ItemAbstractIconTextToggleable<TemplateMoreItemIconTextToggleButton, ToolbarViewModel>, IPanelable
    {
        public override I18NKeys I18NKey => I18NKeys.ToolbarItemTextInviteParticipant;

        public override DrawingImageResourceKey IconImageSource => DrawingImageResourceKey.OCMenuIconInviteDrawingImage;

        public IPanel Panel { get; }

        public override I18NKeys I18NKeyChecked => I18NKeys.ToolbarItemTextInviteParticipant;

        public override DrawingImageResourceKey IconImageSourceChecked => DrawingImageResourceKey.OCMenuIconInviteDrawingImage;

        public override string IsCheckedBindingName => "";


        public ItemMoreInvite(IItemSelectable itemSelectable, int index) : base(index)
        {
            // The panel gets this item, the selector and the index, so selecting it reports
            // through that selector; ItemMore passes itself and the item's list position.
            Panel = new PanelImpl<InvitePanel>(this, itemSelectable, index);
        }

        public override void OnClick()
        {
            base.OnClick();
            Panel.IsSelected = true;

            //埋点
            DataTracking.InviteTracking.EnterInvite();
        }
    }
}
