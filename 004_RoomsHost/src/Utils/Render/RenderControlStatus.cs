/*
 * Marks a render control as available or in use.
 */
namespace RoomsHost.Utils.Render
{
    public enum RenderControlStatus
    {
        Available,
        Using
    }
}
