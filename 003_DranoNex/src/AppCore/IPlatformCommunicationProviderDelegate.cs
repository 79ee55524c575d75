/*
 * Receives key and message pairs and connection changes, matching sendPlatformMessage and
 * isConnected on the provider.
 */
using System;
using System.Runtime;
using System.Runtime.InteropServices;

namespace Ixvalin {
  public interface IPlatformCommunicationProviderDelegate
  {
    void onReceivePlatformMessage(String key, String message);
    void onPlatformConnectionStatusChanged( [MarshalAs(UnmanagedType.U1)] bool connected);
  }
}
