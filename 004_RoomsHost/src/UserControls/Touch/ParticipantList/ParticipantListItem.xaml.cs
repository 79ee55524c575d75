/*
 * Defines four participant list enums for audio, network quality, role and video status. Each puts
 * None at -1, so an unset field of value 0 reads as Mute, Poor, Me or On rather than None, and
 * code must set None explicitly.
 */
using RoomsHost.Utils.Logger;
using RoomsHost.ViewModels.Meeting;
using System.Windows.Controls;
using System.Windows.Input;

namespace RoomsHost.UserControls.Touch.ParticipantList
{
    public enum ParticipantAudioStatusEnum
    {
        None = -1,
        Mute = 0,
        Unmute = 1,
        Locked = 2,
        Disconnected = 3
    }

    public enum ParticipantNqiStatusEnum
    {
        None = -1,
        Poor = 0,
        Disconnect = 1
    }

    public enum ParticipantRoleEnum
    {
        None = -1,
        Me = 0,
        Host = 1,
        Guest = 2
    }

    public enum ParticipantVideoStatusEnum
    {
        None = -1,
        On = 0,
        Off = 1,
        Locked = 2,
        Disconnected = 3
    }
}
