/*
 * Keyed message channel: delegates are added and removed one by one, isConnected reports the link
 * as a one-byte bool, and sendPlatformMessage sends a key together with a message string.
 */
using System;
using System.Runtime;
using System.Runtime.InteropServices;

namespace Ixvalin {
  public interface IPlatformCommunicationProvider
  {
    void addDelegate(IPlatformCommunicationProviderDelegate @delegate);
    void removeDelegate(IPlatformCommunicationProviderDelegate @delegate);
    [return: MarshalAs(UnmanagedType.U1)]
    bool isConnected();
    void sendPlatformMessage(String key, String message);
  }
}
