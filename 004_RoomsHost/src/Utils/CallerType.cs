/*
 * Records where a call came from: none, manual, a UI callback or MgrCallback.
 */
namespace RoomsHost.Utils
{
    public enum CallerType
    {
        None,
        Manaully,
        UICallback,
        MgrCallback
    }
}
