/*
 * Room admin sign-in: requestSigninUrl asks for a URL, and loginViaAuthcode submits a code with
 * discovery and token URIs. The delegate has callbacks for the URL and for the sign-in result.
 */
using System;
using System.Runtime;

namespace Ixvalin {
  public interface IRoomAdminViewModelController
  {
    void initialize();
    void clean();
    void setDelegate(IRoomAdminViewModelControllerDelegate @delegate);
    void requestSigninUrl();
    void loginViaAuthcode(String code,
                                        String externDiscoveryUri,
                                        String tokenUri);
  }
}
