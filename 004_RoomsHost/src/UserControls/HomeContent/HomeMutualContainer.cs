/*
 * Specializes the generic home container for the non-touch home view model and its banner, empty
 * and meeting-info controls, and enables both indicator flags.
 */
using RoomsHost.ViewModels.Meeting;
using RoomsHost.UserControls.HomeContent.ContentControls;

namespace RoomsHost.UserControls.HomeContent;

internal class HomeMutualContainer : BaseHomeMutualContainer<HomeViewModel,
    HomeUnavailableBanner,
    HomeForceUpgradeBanner,
    HomeContentEmpty,
    HomeMeetingInfos>
{
    /// <inheritdoc />
    public override bool IsSupportMultipleDisplaysIndicator => true;

    /// <inheritdoc />
    public override bool IsSupportShowForceUpgrade => true;
}
