using DranoNex;
using RoomsHost.Common.Enums;

namespace RoomsHost.Utils
{
    /// <summary>
    /// Turns the native reaction of a participant into the feedback its tile shows.
    /// </summary>
    public static class ReactionsEnumHelper
    {
        /// <summary>
        /// The two enums share names and values up to REACTIONS_NO; the emoji reactions after it
        /// (THUMB_UP ... SAD) are no feedback and give None.
        /// </summary>
        public static EFeedbackType GetFeedbackType(EReactionAction reaction)
        {
            return reaction <= EReactionAction.REACTIONS_NO ? (EFeedbackType)(int)reaction : EFeedbackType.None;
        }
    }
}
