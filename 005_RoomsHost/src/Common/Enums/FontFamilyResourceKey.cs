namespace RoomsHost.Common.Enums;

public enum FontFamilyResourceKey
{
    /// <summary>
    /// Values 0 to 2 by order.
    /// </summary>
    RegularFontFamily,
    MediumFontFamily,
    BoldFontFamily,
    // Names used by 004 (new members first, then names for existing values).
    DefaultFontFamilKeyBold,
}
