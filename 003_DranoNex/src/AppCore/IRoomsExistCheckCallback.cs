/*
 * Reports whether rooms exist, together with a device id string and an app version string.
 */
using System;
using System.Runtime;
using System.Runtime.InteropServices;

namespace Ixvalin {
  public interface IRoomsExistCheckCallback
  {
    void onRoomsExist([MarshalAs(UnmanagedType.U1)] bool result, String deviceId, String appVersion);
  }
}
