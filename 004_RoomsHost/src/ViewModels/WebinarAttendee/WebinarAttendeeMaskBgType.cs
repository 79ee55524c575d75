/*
 * Lists the attendee mask backgrounds: welcome, waiting and restricted error.
 */
namespace RoomsHost.ViewModels.WebinarAttendee
{
    public enum WebinarAttendeeMaskBgType
    {
        Welcome,
        Waiting,
        RestrictedError,
    }
}
