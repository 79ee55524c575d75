namespace Ixvalin {
  /// <summary>
  /// Callbacks of the TrackingMode controller; the controller's delegate receives none.
  /// </summary>
  public interface ITrackingModeControllerDelegate
  {
  }
}
