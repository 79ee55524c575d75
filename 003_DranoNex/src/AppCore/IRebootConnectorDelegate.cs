/*
 * Two reboot callbacks, pre and do, each given the ERebootType.
 */
using System.Runtime;

namespace Ixvalin {
  public interface IRebootConnectorDelegate
  {
    void onPreReboot(ERebootType rebootType);
    void onDoReboot(ERebootType rebootType);
  }
}
