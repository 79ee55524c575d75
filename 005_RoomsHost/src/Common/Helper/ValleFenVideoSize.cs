/*
 * Holds a mutable 64-bit width and height pair; Update sets both in one call.
 */
namespace RoomsHost.Common.Helper
{
    public class ValleFenVideoSize
    {
        public long Width { get; set; }
        public long Height { get; set; }

        public void Update(long width, long height)
        {
            this.Width = width;
            this.Height = height;
        }
    }
}
