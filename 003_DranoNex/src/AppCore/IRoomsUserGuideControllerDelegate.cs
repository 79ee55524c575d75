/*
 * Signals a changed guide list or a new exposure cycle, with no payload.
 */
using System.Runtime;

namespace Ixvalin {
  public interface IRoomsUserGuideControllerDelegate
  {
    void onGuideListUpdate();
    void onNewExposureCycle();
  }
}
