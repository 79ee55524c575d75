/*
 * Holds only lifecycle calls and setDelegate; share guide events reach
 * IShareActionUiConnectorDelegate.
 */
using System.Runtime;

namespace Ixvalin {
  public interface IShareActionUiConnector
  {
    void initialize();
    void clean();
    void setDelegate(IShareActionUiConnectorDelegate @delegate);
  }
}
