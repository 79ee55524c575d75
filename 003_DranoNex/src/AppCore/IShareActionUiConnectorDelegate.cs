/*
 * Reports which EShareGuideTab the share guide opened on, and when it closes.
 */
using System.Runtime;

namespace Ixvalin {
  public interface IShareActionUiConnectorDelegate
  {
    void onShareGuideShown(EShareGuideTab tab);
    void onShareGuideClose();
  }
}
