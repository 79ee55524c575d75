namespace Ixvalin {
  /// <summary>
  /// Callbacks of the KibanaReport controller; the controller's delegate receives none.
  /// </summary>
  public interface IKibanaReportControllerDelegate
  {
  }
}
