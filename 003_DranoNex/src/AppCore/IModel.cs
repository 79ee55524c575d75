/*
 * Minimal lifecycle contract: initialize and clean, both void and without arguments.
 */
using System.Runtime;

namespace Ixvalin {
  public interface IModel
  {
    void initialize();
    void clean();
  }
}
