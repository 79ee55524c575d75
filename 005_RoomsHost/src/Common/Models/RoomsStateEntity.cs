/*
 * Tracks where the Rooms UI is at three levels (main view, sub view and meeting view), each in its
 * own RoomsStateHistory exposing a current and a last state. A main-view change resets both lower
 * histories, then moves the sub view to the default for that main view, so the lower levels always
 * describe the current main view. GetChangeHistory joins the histories into one string for
 * diagnostics.
 */
using RoomsHost.Common.Enums;

using RoomsHost.Utils.Render.RenderElements;

using System;
using System.Text;

namespace RoomsHost.Common.Models
{
    public class RoomsStateEntity
    {
        /// <summary>
        /// Each history starts at its type's Unknow value, and the first argument is a label
        /// string.
        /// </summary>
        private readonly RoomsStateHistory<RoomsMainView> _roomsMainVieHistory = new RoomsStateHistory<RoomsMainView>(nameof(RoomsMainView), RoomsMainView.Unknow);
        private readonly RoomsStateHistory<RoomsSubView> _roomsSubViewHistory = new RoomsStateHistory<RoomsSubView>(nameof(RoomsSubView), RoomsSubView.Unknow);
        private readonly RoomsStateHistory<ViewType> _roomsMeetingViewHistory = new RoomsStateHistory<ViewType>("RoomsMeetingView", ViewType.Unknow);

        public RoomsMainView CurrentRoomsMainView => this._roomsMainVieHistory.CurrentState;

        public RoomsMainView LastRoomsMainView => this._roomsMainVieHistory.LastState;

        public RoomsSubView CurrentRoomsSubView => this._roomsSubViewHistory.CurrentState;

        public RoomsSubView LastRoomsSubView => this._roomsSubViewHistory.LastState;

        public ViewType CurrentRoomsMeetingView => this._roomsMeetingViewHistory.CurrentState;

        public ViewType LastRoomsMeetingView => this._roomsMeetingViewHistory.LastState;


        public bool ChangeRoomsMainView(RoomsMainView roomsMainView)
        {
            // When Insert rejects the value, the method returns false before touching the sub and
            // meeting histories.
            if (!this._roomsMainVieHistory.Insert(roomsMainView))
            {
                return false;
            }

            // Reset runs before the sub view is set, so the default sub view inserted below starts
            // a fresh history.
            this._roomsSubViewHistory.Reset();
            this._roomsMeetingViewHistory.Reset();

            // Main views with no case below keep Unknow. For example, HomeView maps to
            // HomeView_Default.
            var roomsSubView = RoomsSubView.Unknow;

            switch (roomsMainView)
            {
                case RoomsMainView.Unknow:
                    roomsSubView = RoomsSubView.Unknow;
                    break;
                case RoomsMainView.None:
                    roomsSubView = RoomsSubView.None;
                    break;
                case RoomsMainView.PairingCodeView:
                    roomsSubView = RoomsSubView.PairingCodeView_Default;
                    break;
                case RoomsMainView.SelectRoomView:
                    roomsSubView = RoomsSubView.SelectRoomView_Default;
                    break;
                case RoomsMainView.HomeView:
                    roomsSubView = RoomsSubView.HomeView_Default;
                    break;
                case RoomsMainView.BeldavoMeetingView:
                    roomsSubView = RoomsSubView.BeldavoMeetingView_Default;
                    break;
                case RoomsMainView.SipMeetingView:
                    roomsSubView = RoomsSubView.SipMeetingView_Default;
                    break;
                case RoomsMainView.WebinarAttendeeMeetingView:
                    roomsSubView = RoomsSubView.WebinarAttendeeMeetingView_Default;
                    break;
            }

            // The result of the sub-view change is ignored; true here reports only that the main
            // view changed.
            ChangeCurrentRoomsSubView(roomsSubView);

            return true;
        }

        public bool ChangeCurrentRoomsSubView(RoomsSubView roomsSubView)
        {
            if (!this._roomsSubViewHistory.Insert(roomsSubView))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Meeting view changes leave the main and sub view histories untouched.
        /// </summary>
        public bool ChangeMeetingView(ViewType viewType)
        {
            if (!this._roomsMeetingViewHistory.Insert(viewType))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Concatenates the main history, then the sub history; any exception is caught and its
        /// message returned in place of the history.
        /// </summary>
        public string GetChangeHistory()
        {
            try
            {
                StringBuilder stringBuilder = new StringBuilder();

                stringBuilder.Append(this._roomsMainVieHistory.GetChangeHistory());
                stringBuilder.Append(this._roomsSubViewHistory.GetChangeHistory());

                // The meeting view history appears only while BeldavoMeetingView is current.
                if (this.CurrentRoomsMainView == RoomsMainView.BeldavoMeetingView)
                {
                    stringBuilder.Append(this._roomsMeetingViewHistory.GetChangeHistory());
                }

                return stringBuilder.ToString();
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
    }
}
