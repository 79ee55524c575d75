/*
 * Accepts a design DPI together with an original DPI value.
 */
namespace RoomsHost.Utils.Render
{
    public interface IDPI
    {
        void SetDPI(double designDpi, double originalDpiValue);
    }
}
