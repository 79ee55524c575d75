/*
 * Per-reaction snapshot built from a BulletReaction: it copies the sender and emoji fields,
 * resolves a drawable image for the emoji code and stamps the UTC time the entry was created.
 */
using Ixvalin;

using RoomsHost.Common.Extensions;
using RoomsHost.Common.Helpers;
using RoomsHost.Utils.Logger;

using System;
using System.Windows.Media;

namespace RoomsHost.Common.Models
{
    public struct BulletReactionEntity
    {
        public BulletReactionEntity(BulletReaction bulletReaction)
        {
            ParticipantId = bulletReaction.participantId;
            IsMe = bulletReaction.isMe;
            DisplayName = bulletReaction.displayName;
            Id = bulletReaction.id;
            EmojiString = bulletReaction.code;
            // A null or empty code skips the cache lookup and leaves EmojiImage null, so consumers
            // must handle a missing image.
            if (string.IsNullOrEmpty(EmojiString))
            {
                EmojiImage = null;
            }
            else
            {
                EmojiImage = EmojiImageCacheHelper.GetEmojiImage(EmojiString);
            }

            TimeStamp = System.DateTime.UtcNow;
        }

        public string ParticipantId { get; }

        // 是否是自己
        public bool IsMe { get; }

        public string DisplayName { get; }

        public string EmojiString { get; }

        public string Id { get; }

        public DrawingImage EmojiImage { get; }

        public DateTime TimeStamp { get; }
    }
}
