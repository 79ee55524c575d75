/*
 * Layout state keyed by a display id string rather than a display label: self-view type, layout
 * mode feature, view model and its type, and the layout mode for each label. setDisplayMirrorMode
 * takes a one-byte flag, and the three queries return one-byte bools.
 */
using System;
using System.Runtime;
using System.Runtime.InteropServices;

namespace Ixvalin {
  public interface ILayoutModeSettingController
  {
    void initialize();
    void clean();
    void setDelegate(ILayoutModeSettingControllerDelegate @delegate);
    ESelfViewType getSelfViewType();
    ELayoutModeFeature getLayoutModeFeature();
    ILayoutModeViewModel getLayoutModeViewModel(String displayId);
    ELayoutViewModelType getLayoutViewModelType();
    ELayoutMode getLayoutModeByDisplayLabel(EDisplayLabel label);
    void setDisplayMirrorMode([MarshalAs(UnmanagedType.U1)] bool isMirror);
    [return: MarshalAs(UnmanagedType.U1)]
    bool isInViewLayoutMode();
    [return: MarshalAs(UnmanagedType.U1)]
    bool isShowAllParticipants();
    [return: MarshalAs(UnmanagedType.U1)]
    bool isMeetingStarted();
  }
}
