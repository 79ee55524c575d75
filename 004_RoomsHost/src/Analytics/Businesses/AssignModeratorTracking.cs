/*
 * Records analytics events for the moderator-assignment flow shown when leaving a meeting, and
 * every public method ends in a DataTracking.Track call. The two tap paths share one event through
 * AssignAndLeave and differ only in its source property. TapAssignAndLeave first turns the
 * selected count into a bucket label. The two only-one-moderator methods likewise share one event
 * and differ only in source.
 */
using RoomsHost.Extension;
using RoomsHost.Tracking;

namespace RoomsHost.Analytics.Businesses
{
    public class AssignModeratorTracking
    {
        public void ModeratorList()
        {
            DataTracking.Track("BELDAVO_RoomsHost_moderatorList");
        }

        public void TapLeave()
        {
            AssignAndLeave("zero", "Leave");
        }

        public void EmptyModeratorList()
        {
            DataTracking.Track("BELDAVO_RoomsHost_emptyModeratorList");
        }

        /// <summary>
        /// Buckets num into a label: 0 or below gives "zero", 1–2 gives "less than 3", 3–5 gives
        /// "3~5", 6–10 gives "more than 5" and anything above 10 gives "more than 10". For example,
        /// num = 7 fails the first three tests and sends "more than 5".
        /// </summary>
        public void TapAssignAndLeave(int num)
        {
            string count = "zero";
            if (num <= 0)
            {
                count = "zero";
            }
            else if (num < 3)
            {
                count = "less than 3";
            }
            else if (num <= 5)
            {
                count = "3~5";
            }
            else if (num <= 10)
            {
                count = "more than 5";
            }
            else
            {
                count = "more than 10";
            }
            AssignAndLeave(count, "Assign and Leave");
        }

        public void OnlyOneModeratorAtLeave()
        {
            TrackOnlyOneModeratorAtLeave("Leave");
        }

        public void OnlyOneModeratorAtAssign()
        {
            TrackOnlyOneModeratorAtLeave("Assign and Leave");
        }

        private void AssignAndLeave(string count, string source)
        {
            System.Collections.Concurrent.ConcurrentDictionary<string, object> concurrentDictionary = new System.Collections.Concurrent.ConcurrentDictionary<string, object>();
            concurrentDictionary.AddValue("moderatorSelection", count);
            concurrentDictionary.AddValue("source", source);
            DataTracking.Track("BELDAVO_RoomsHost_assignModeratorAtLeave", concurrentDictionary);
        }

        private void TrackOnlyOneModeratorAtLeave(string source)
        {
            DataTracking.Track("BELDAVO_RoomsHost_onlyOneModeratorAtLeave", "source", source);
        }
    }
}
