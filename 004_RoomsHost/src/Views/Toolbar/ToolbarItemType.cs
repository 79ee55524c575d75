/*
 * Lists toolbar item kinds, from audio and video through to end call.
 */
namespace RoomsHost.Views.Toolbar
{
    public enum ToolbarItemType
    {
        Audio,
        Video,
        Share,
        Whiteboard,
        Participant,
        Layout,
        More,
        EndCall,
    }
}
