/*
 * Holds a DPI value that SetDPIValue replaces and DPIValue reads.
 */
namespace RoomsHost.Utils.Render.VideoViewPorts
{
    public interface IDPIManager
    {
        double DPIValue { get; }

        void SetDPIValue(double dpiValue);
    }
}
