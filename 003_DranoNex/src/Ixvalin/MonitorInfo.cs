/*
 * Pairs a monitor name with its resolution, stored as a string.
 */
namespace Ixvalin
{
    public class MonitorInfo
    {
        public string name
        {
            get;
            set;
        }
        public string resolution
        {
            get;
            set;
        }
    };
}
