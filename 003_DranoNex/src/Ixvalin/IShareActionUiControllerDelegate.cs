namespace Ixvalin {
  /// <summary>
  /// Callbacks of the ShareActionUi controller; the controller's delegate receives none.
  /// </summary>
  public interface IShareActionUiControllerDelegate
  {
  }
}
