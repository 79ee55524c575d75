namespace RoomsHost.I18N
{
    /// <summary>
    /// Fonts by weight; each name matches a FontFamilyResourceKey "&lt;name&gt;FontFamily" and a
    /// FontWeights property.
    /// </summary>
    public enum I18NFonts
    {
        Regular,
        Medium,
        Bold,
    }
}
