namespace Ixvalin {
  /// <summary>
  /// Callbacks of the HostPac controller; the controller's delegate receives none.
  /// </summary>
  public interface IHostPacControllerDelegate
  {
  }
}
