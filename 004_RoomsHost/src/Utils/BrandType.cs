namespace RoomsHost.Utils
{
    /// <summary>
    /// Brands whose resources ship under Resources\Brand\&lt;name&gt;.
    /// </summary>
    public enum BrandType
    {
        TELRARIO,
        DEBRAND,
    }
}
