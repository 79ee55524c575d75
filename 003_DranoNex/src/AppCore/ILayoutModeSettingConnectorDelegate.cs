/*
 * Notifications from ILayoutModeSettingConnector. The three view-model callbacks pass the
 * ILayoutModeViewModel with the display label and the isSetting flag, the same pair
 * getLayoutModeViewModel takes, so a receiver can tell which display and which copy changed. Each
 * of the other callbacks carries the new value of one setting.
 */
using System.Runtime;
using System.Runtime.InteropServices;

namespace Ixvalin {
  public interface ILayoutModeSettingConnectorDelegate
  {
    void onLayoutModeUpdated(ILayoutModeViewModel viewModel,
                   EDisplayLabel label,
                   [MarshalAs(UnmanagedType.U1)] bool isSetting);
    void onLayoutThumbnailUpdated(ILayoutModeViewModel viewModel,
                   EDisplayLabel label,
                   [MarshalAs(UnmanagedType.U1)] bool isSetting);
    void onAvailableLayoutModesUpdated(ILayoutModeViewModel viewModel,
                   EDisplayLabel label,
                   [MarshalAs(UnmanagedType.U1)] bool isSetting);
    void onSharingDisplayTypeUpdated(ESharingDisplayType type);
    void onLayoutModeFeatureUpdated(ELayoutModeFeature feature);
    void onSelfViewTypeUpdated(ESelfViewType type);
    void onDisplayCountUpdated(int count);
    void onShowAllParticipantsUpdated([MarshalAs(UnmanagedType.U1)] bool showAll);
  }
}
