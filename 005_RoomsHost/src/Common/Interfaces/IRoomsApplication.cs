/*
 * Application-wide contract exposing touch mode and meeting ID. It lets a recipient subscribe to
 * and unsubscribe from display-mode-change messages carried as RoomsEvent.
 */
using CommunityToolkit.Mvvm.Messaging;
using DranoNex;
using RoomsHost.Common.Enums;
using RoomsHost.Common.Models;
using RoomsHost.Common.Theme;
using RoomsHost.Event;
using RoomsHost.Utils.Logger;

namespace RoomsHost.Common.Interfaces;

public interface IRoomsApplication
{
    bool IsTouchMode { get; }

    void RegisterDisplayModeChanged(object recipient, MessageHandler<object, RoomsEvent> handler);

    void UnRegisterDisplayModeChanged(object recipient);

    string MeetingId { get; }
}
