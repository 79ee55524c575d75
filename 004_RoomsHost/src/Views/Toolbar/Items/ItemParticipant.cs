/*
 * Participant-list button whose badge shows ViewModel.ParticipantCount and which owns a panel
 * hosting PanelParticipantList. On first load its checked state is bound two-way to the panel's
 * IsSelected, so toggling the button and selecting the panel stay in sync. It subscribes to the
 * view model's participant-count event for logging and removes that handler in Dispose.
 */
using RoomsHost.Common.Enums;
using RoomsHost.I18N;
using RoomsHost.Tracking;
using RoomsHost.ViewModels.Toolbar;
using RoomsHost.Views.Toolbar.Panels;
using System.Windows;
using System.Windows.Data;

namespace RoomsHost.Views.Toolbar.Items;

/// <summary>
/// 参与者列表
/// </summary>
public class ItemParticipant : ItemIconTextBadge<TemplateItemIconTextBadge, ToolbarViewModel>, IPanelable
{
    public override I18NKeys I18NKey => I18NKeys.ToolbarItemTextParticipant;
    public override DrawingImageResourceKey IconImageSource => DrawingImageResourceKey.Members;
    public override I18NKeys I18NKeyChecked => I18NKeys.ToolbarItemTextParticipant;
    public override DrawingImageResourceKey IconImageSourceChecked => DrawingImageResourceKey.Members;

    public override string BadgeNumberBindingName => nameof(ViewModel.ParticipantCount);

    public override string IsCheckedBindingName => "";

    /// <summary>
    /// This is the same group name ItemShare uses in share mode, so the two buttons act as one
    /// radio group.
    /// </summary>
    public override string RadioGroupName => "RadioGroupPanel";

    public IPanel Panel { get; }

    public ItemParticipant(IItemSelectable itemSelectable, int index) : base(index)
    {
        Panel = new PanelImpl<PanelParticipantList>(this, itemSelectable, index);
    }

    protected override void FirstLoaded(FrameworkElement owner)
    {
        base.FirstLoaded(owner);

        // TwoWay lets a tap push IsChecked into the panel, and a panel closed elsewhere clears the
        // button.
        Binding b = new(nameof(IPanel.IsSelected))
        {
            Source = Panel,
            Mode = BindingMode.TwoWay,
        };
        BindingOperations.SetBinding(this, IsCheckedProperty, b);

        // This subscription happens only on first load and expects ViewModel to be set by then.
        ViewModel.OnParticipantCount += OnParticipantCount;
    }

    private void OnParticipantCount(int participantCount)
    {
        LogInfo($"Source participantCount={participantCount},ViewModel.ParticipantCount={ViewModel.ParticipantCount}");
    }

    protected override void OnLoadDefaultValues()
    {
        base.OnLoadDefaultValues();
        // Asks the view model to refresh the count each time defaults are loaded, so the badge
        // does not show a stale number.
        ViewModel.UpdateParticipantCount();
    }

    public override void Dispose()
    {
        LogInfo("Start");
        base.Dispose();
        // Pairs with the subscription in FirstLoaded.
        ViewModel.OnParticipantCount -= OnParticipantCount;
        LogInfo("End");
    }

    public override void OnClick()
    {
        base.OnClick();
        DataTracking.Toolbar.ParticipantList();
    }
}
