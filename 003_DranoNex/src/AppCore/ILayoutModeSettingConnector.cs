/*
 * Reads and sets layout settings for each display: the layout mode feature, display count, sharing
 * display type, self-view type, and the layout modes and view models for each label. Changes come
 * back through ILayoutModeSettingConnectorDelegate, whose callbacks match these getters.
 */
using System.Runtime;
using System.Runtime.InteropServices;

namespace Ixvalin {
  public interface ILayoutModeSettingConnector
  {
    void initialize();
    void clean();
    void setDelegate(ILayoutModeSettingConnectorDelegate @delegate);
    ELayoutModeFeature getLayoutModeFeature();
    int getDisplayCount();
    ESharingDisplayType getSharingDisplayType();
    void setSharingDisplayType(ESharingDisplayType type);
    ESelfViewType getSelfViewType();
    void setSelfViewType(ESelfViewType type);
    /// <summary>
    /// The display label and two one-byte flags, isSetting and isSharingView, together choose which
    /// layout mode is read.
    /// </summary>
    ELayoutMode getLayoutMode(EDisplayLabel label,
                     [MarshalAs(UnmanagedType.U1)] bool isSetting,
                     [MarshalAs(UnmanagedType.U1)] bool isSharingView);
    /// <summary>
    /// Unlike getLayoutMode this takes no sharing flag, because the view model's own methods take
    /// isSharingView.
    /// </summary>
    ILayoutModeViewModel getLayoutModeViewModel(EDisplayLabel label,
                     [MarshalAs(UnmanagedType.U1)] bool isSetting);
    void setEditDisplayIndicator(EEditDisplayIndicator indicator);
    void enterViewLayoutMode();
    void leaveViewLayoutMode();
    void setShowAllParticipants([MarshalAs(UnmanagedType.U1)] bool showAll);
    [return: MarshalAs(UnmanagedType.U1)]
    bool isShowAllParticipants();
    [return: MarshalAs(UnmanagedType.U1)]
    bool isInSharingStatus();
  }
}
