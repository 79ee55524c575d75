/*
 * Adds a way to set host bounds, as position and size, to the Init and Clean contract.
 */
namespace RoomsHost.Utils.Render
{
    public interface IBounds : IInitClean
    {
        void SetHostBounds(int x, int y, int width, int height);
    }
}
