/*
 * The basic Init and Clean pair that the other render interfaces extend.
 */
namespace RoomsHost.Utils.Render
{
    public interface IInitClean
    {
        void Init();

        void Clean();
    }
}
