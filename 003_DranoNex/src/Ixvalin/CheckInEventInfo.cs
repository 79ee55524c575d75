/*
 * Records one check-in event by id and ECheckInStatus, with start, end and check-in times held as
 * long values whose units the code does not fix.
 */
namespace Ixvalin
{
    public class CheckInEventInfo
    {
        public string id
        {
            get;
            set;
        }
        public ECheckInStatus status
        {
            get;
            set;
        }
        public long startTime
        {
            get;
            set;
        }
        public long endTime
        {
            get;
            set;
        }
        public long checkInTime
        {
            get;
            set;
        }
    }
}
