/*
 * User guide list and exposure tracking: getGuides returns the UserGuide list, exposureGuide takes
 * one guide id, and clearExposure takes none. It also switches the feature on or off, localizes a
 * string by key and locale, and reports dismissals by item name.
 */
using System;
using System.Runtime;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Ixvalin {
  public interface IRoomsUserGuideController
  {
    void initialize();
    void clean();
    void setDelegate(IRoomsUserGuideControllerDelegate @delegate);
    List<UserGuide> getGuides();
    void exposureGuide(String id);
    void clearExposure();
    void setUserGuideEnabled([MarshalAs(UnmanagedType.U1)] bool isEnable);
    [return: MarshalAs(UnmanagedType.U1)]
    bool isUserGuideEnabled();
    String getLocalizationString(String key, String loc);
    void reportGuideItemDismiss(String itemName, EGuideDismissType type);
  }
}
