namespace RoomsHost.Common.Enums;

public enum ExternalSharingType
{
  /// <summary>
  /// NONE is 0 and so the default.
  /// </summary>
  NONE = 0,
  PROXIMITY,
  AIRPLAY,
  // Names used by 004 (new members first, then names for existing values).
  Airplay = AIRPLAY,
  NotShow = NONE,
  Pac = PROXIMITY,
}
