/*
 * Layout mode data for one display. Methods with an isSharingView flag address the normal or the
 * sharing layout explicitly, and the matching Current methods take no flag. Every flag crosses to
 * native code as one byte.
 */
using System.Runtime;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Ixvalin {
  public interface ILayoutModeViewModel
  {
    /// <summary>
    /// Returns the LayoutModeInfo list for the view the flag chooses;
    /// getCurrentAvailableLayoutModes is the unflagged form.
    /// </summary>
    List<LayoutModeInfo> getAvailableLayoutModes( [MarshalAs(UnmanagedType.U1)] bool isSharingView);
    List<LayoutModeInfo> getCurrentAvailableLayoutModes();
    LayoutModeInfo getLayoutModeInfo( [MarshalAs(UnmanagedType.U1)] bool isSharingView);
    LayoutModeInfo getCurrentLayoutModeInfo();
    void setLayoutMode(ELayoutMode mode, [MarshalAs(UnmanagedType.U1)] bool isSharingView);
    void setCurrentLayoutMode(ELayoutMode mode);
    /// <summary>
    /// Thumbnail visibility, position and size each have a flagged setter and a Current setter;
    /// this interface has no thumbnail getters.
    /// </summary>
    void setThumbnailVisible( [MarshalAs(UnmanagedType.U1)] bool visible, [MarshalAs(UnmanagedType.U1)] bool isSharingView);
    void setCurrentThumbnailVisible( [MarshalAs(UnmanagedType.U1)] bool visible);
    void setThumbnailPosition(EIconPosition position, [MarshalAs(UnmanagedType.U1)] bool isSharingView);
    void setCurrentThumbnailPosition(EIconPosition position);
    void setThumbnailSize(EIconSize size, [MarshalAs(UnmanagedType.U1)] bool isSharingView);
    void setCurrentThumbnailSize(EIconSize size);
  }
}
