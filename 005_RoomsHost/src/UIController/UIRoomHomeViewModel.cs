/*
 * Extends the room-home view model so events from RoomsEventManager can show or hide its share
 * guide. initialize runs the base init and subscribes to the mock show and hide events. clean
 * removes both subscriptions before the base cleanup, so each initialize should be paired with one
 * clean. BindDisplayInfo forwards the id to the base binding.
 */
using CommunityToolkit.Mvvm.Messaging;
using Ixvalin;
using DranoNex;
using DranoNex.ViewModels;
using RoomsHost.Common.Interfaces;
using RoomsHost.Common.Models;
using RoomsHost.Event;
using RoomsHost.Utils.Logger;
using System;

namespace RoomsHost.UIController
{
    public class UIRoomHomeViewModel : RoomHomeViewModel, IUIController, IUIControllerBindDisplay
    {
        public void BindDisplayInfo(string id)
        {
            bindDisplayInfo(id);
        }
        public void initialize()
        {
            init();
            RoomsEventManager.AddHandler(this, RoomsEventType.MockShowShareGuide, OnMockShowShareGuide);
            RoomsEventManager.AddHandler(this, RoomsEventType.MockHideShareGuide, OnMockHideShareGuide);
        }
        public override void clean()
        {
            RoomsEventManager.RemoveHandler(this, RoomsEventType.MockShowShareGuide);
            RoomsEventManager.RemoveHandler(this, RoomsEventType.MockHideShareGuide);
            base.clean();
        }
        private void OnMockShowShareGuide(object? sender, RoomsEvent e)
        {
            if (e == null)
            {
                Log.Instance.Info("Return,e is null");
                return;
            }

            Log.Instance.Info($"Start,e:{e}");
            // Only an event with exactly one argument of type ShareGuideEventArgs shows the guide.
            // Any other shape is logged at start and end and otherwise ignored.
            if (e.Arguments != null && e.Arguments.Length == 1)
            {
                if (e.Arguments[0] is ShareGuideEventArgs eventArgs)
                {
                    ShareGuideType parsedType = ShareGuideType.ShareGuide;
                    // Converts between the two ShareGuideType enums by member name. If no name
                    // matches, TryParse overwrites the preset ShareGuide with the target enum's
                    // default value, and the return value is not checked.
                    Enum.TryParse(eventArgs.ShareGuideType.ToString(), out parsedType);
                    // Every field of the incoming arguments is passed through unchanged except the
                    // converted guide type.
                    raise_OnShowShareGuide(eventArgs.MeetingId, eventArgs.PairCode,
                        eventArgs.IsTab, parsedType, eventArgs.MeetingPassword, eventArgs.ShowHdmiTab, eventArgs.ShowWirelesslyTab, eventArgs.WirelessShareCode);
                }
            }
            Log.Instance.Info($"End,e:{e}");
        }
        /// <summary>
        /// Any non-null event hides the guide; its arguments are not read.
        /// </summary>
        private void OnMockHideShareGuide(object? sender, RoomsEvent e)
        {
            if (e == null)
            {
                Log.Instance.Warn("Return,e is null");
                return;
            }
            Log.Instance.Info($"Start,e:{e}");
            raise_OnHideShareGuide();
            Log.Instance.Info($"End,e:{e}");
        }
    }
}
