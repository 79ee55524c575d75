/*
 * Touch counterpart of the home container: the same generic base filled with the touch view model
 * and touch controls, with both support flags reported false.
 */
using RoomsHost.ViewModels.Meeting;
using RoomsHost.UserControls.HomeContent.TouchControls;

namespace RoomsHost.UserControls.HomeContent;

internal class HomeTouchMutualContainer : BaseHomeMutualContainer<HomeTouchViewModel,
    HomeTouchUnavailableBanner,
    HomeTouchForceUpgradeBanner,
    HomeTouchContentEmpty,
    HomeTouchMainContent>
{
    /// <inheritdoc />
    public override bool IsSupportMultipleDisplaysIndicator => false;

    /// <inheritdoc />
    public override bool IsSupportShowForceUpgrade => false;
}
