/*
 * Extends RoomsBeldavoMeetingController with mock methods that fire its super-resolution and
 * bullet-reaction events with made-up data, so the UI can be exercised without a live meeting.
 */
using Ixvalin.Controllers;
using RoomsHost.Common.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace RoomsHost.Common.UIControllers
{
    public class UIRoomsBeldavoMeetingController : RoomsBeldavoMeetingController, IUIController
    {
        /// <summary>
        /// Display names picked at random for mock reactions.
        /// </summary>
        private readonly List<string> _names = new List<string>
        {
            "John Smith", "Emma Johnson", "Michael Brown", "Sarah Davis", "David Wilson",
            "Lisa Anderson", "Robert Taylor", "Jessica Thomas", "William Jackson", "Ashley White"
        };
        private readonly List<string> _emojiKeyList = new List<string>
        {
            "😀", "😂", "🎉"
        };
        /// <summary>
        /// One Random per controller, so repeated mock calls keep drawing from the same sequence
        /// instead of restarting it.
        /// </summary>
        private readonly Random _random = new Random();

        public void MockSuperResolutionUpdated(Ixvalin.ESuperResolutionStatus superResolutionStatus)
        {
            raise_OnSuperResolutionUpdated(superResolutionStatus);
        }

        public void MockAddBulletReaction()
        {
            var bulletReactions = new List<Ixvalin.BulletReaction>();
            // Builds one reaction with a fixed id and participant id, a random name from the ten,
            // isMe true about half the time since Next(2) gives 0 or 1, and one of three emoji
            // codes.
            var bulletReaction = new Ixvalin.BulletReaction()
            {
                id = "Mock_Id",
                participantId = "Mock_ParticipantId",
                displayName = _names[_random.Next(_names.Count())],
                isMe = _random.Next(2) == 0,
                code = _emojiKeyList[_random.Next(_emojiKeyList.Count())],
            };
            bulletReactions.Add(bulletReaction);
            raise_OnBulletReactionAdd(bulletReactions);
        }
    }
}
