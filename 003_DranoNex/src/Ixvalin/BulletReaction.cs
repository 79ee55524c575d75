/*
 * Describes one reaction entry: string id and code, an EReactionAction, a display name, and an
 * isMe flag alongside participantId.
 */
namespace Ixvalin
{
    public class BulletReaction
    {
        public string id
        {
            get;
            set;
        }
        public string code
        {
            get;
            set;
        }
        public EReactionAction action
        {
            get;
            set;
        }
        public string displayName
        {
            get;
            set;
        }
        public bool isMe
        {
            get;
            set;
        }
        public string participantId
        {
            get;
            set;
        }
    }
}
