namespace RoomsHost.Common.Enums;

public enum ExternalSharingType
{
  /// <summary>
  /// NONE is 0 and so the default.
  /// </summary>
  NONE = 0,
  PROXIMITY,
  AIRPLAY,
}
