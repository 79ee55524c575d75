/*
 * Settings entry for the toolbar's "more" area, showing the same settings icon and text whether or
 * not it is checked. It owns a panel hosting InMeetingSettings, and a click runs the base handling
 * and then selects that panel.
 */
using RoomsHost.Common.Enums;
using RoomsHost.Event;
using RoomsHost.I18N;
using RoomsHost.Tracking;
using RoomsHost.ViewModels.Toolbar;
using RoomsHost.Views.Toolbar.Panels;
using RoomsHost.Views.Touch.Settings;

namespace RoomsHost.Views.Toolbar.Items;

/// <summary>
/// 设置按钮
/// </summary>
public class ItemMoreSetting : ItemAbstractIconTextToggleable<TemplateMoreItemIconTextToggleButton, ToolbarViewModel>, IPanelable
{
    public override I18NKeys I18NKey => I18NKeys.ToolbarItemTextSettings;
    public override DrawingImageResourceKey IconImageSource => DrawingImageResourceKey.Setting;

    public IPanel Panel { get; }

    public override I18NKeys I18NKeyChecked => I18NKeys.ToolbarItemTextSettings;
    public override DrawingImageResourceKey IconImageSourceChecked => DrawingImageResourceKey.Setting;

    /// <summary>
    /// An empty name means no view-model property drives the checked state.
    /// </summary>
    public override string IsCheckedBindingName => "";

    public ItemMoreSetting(IItemSelectable itemSelectable, int index) : base(index)
    {
        // The panel gets this item, the shared selector and the same index, so it can be linked
        // back to this toolbar slot.
        Panel = new PanelImpl<InMeetingSettings>(this, itemSelectable, index);
    }

    public override void OnClick()
    {
        base.OnClick();
        // Selection is set after the base handling, on every click.
        Panel.IsSelected = true;
    }
}
