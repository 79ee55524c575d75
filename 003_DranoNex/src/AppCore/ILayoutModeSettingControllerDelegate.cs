/*
 * Change notifications for ILayoutModeSettingController. The view-model callbacks name the display
 * by its id string, the same key that getLayoutModeViewModel takes. The others report the layout
 * feature, self-view type, edit display indicator, view layout mode and show-all state.
 */
using System;
using System.Runtime;
using System.Runtime.InteropServices;

namespace Ixvalin {
  public interface ILayoutModeSettingControllerDelegate
  {
    void onLayoutModeUpdated(ILayoutModeViewModel viewModel, String displayId);
    void onLayoutThumbnailUpdated(ILayoutModeViewModel viewModel, String displayId);
    void onAvailableLayoutModesUpdated(ILayoutModeViewModel viewModel, String displayId);
    void onLayoutModeFeatureUpdated(ELayoutModeFeature feature);
    void onSelfViewTypeUpdated(ESelfViewType type);
    void onEditDisplayIndicatorUpdated(EEditDisplayIndicator indicator);
    void onViewLayoutModeStatusUpdated([MarshalAs(UnmanagedType.U1)] bool inViewLayoutMode);
    void onShowAllParticipantsUpdated([MarshalAs(UnmanagedType.U1)] bool showAll);
  }
}
