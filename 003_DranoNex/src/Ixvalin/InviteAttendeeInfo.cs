/*
 * Pairs an invitee's name with an email address, both plain strings.
 */
namespace Ixvalin
{
    public class InviteAttendeeInfo
    {
        public string name
        {
            get;
            set;
        }
        public string email
        {
            get;
            set;
        }
    }
}
