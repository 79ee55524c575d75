/*
 * Gives a view the per-participant facts it needs to decide which operations to offer. These are
 * role checks, hold, share, lock, mute and device-disconnect flags, identity and avatar strings, a
 * color value and a network-quality status. Changes are pushed through a headshot URL event and a
 * parameterless update event, and sinks can be attached and removed.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace DranoNex
{
    public partial interface IParticipantOperationViewModel : ViewModels.IViewModel, IParticipantOperationViewModelNative, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler?   PropertyChanged;

        void                                        addSink(IParticipantOperationViewModelSink sink);
        void                                        removeSink(IParticipantOperationViewModelSink sink);

        delegate void                               OnHeadShotUrlUpdatedDelegate(string headurl);
        event OnHeadShotUrlUpdatedDelegate          OnHeadShotUrlUpdated;

        /// <summary>
        /// Carries no data, so a listener learns only that something changed and must call the
        /// getters below to read the new values.
        /// </summary>
        delegate void                               OnParticipantUpdateDelegate();
        event OnParticipantUpdateDelegate           OnParticipantUpdate;

        void                                        init();
        void                                        clean();
        /// <summary>
        /// The U1 return marshalling on this flag and the others makes each bool cross the interop
        /// boundary as a single byte, with zero meaning false, instead of the default four-byte
        /// Windows BOOL.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)] bool  isMe();
        [return: MarshalAs(UnmanagedType.U1)] bool  isHost();
        [return: MarshalAs(UnmanagedType.U1)] bool  isModerator();

        [return: MarshalAs(UnmanagedType.U1)] bool  isGuest();
        [return: MarshalAs(UnmanagedType.U1)] bool  isOnHold();
        [return: MarshalAs(UnmanagedType.U1)] bool  isScreenSharing();
        [return: MarshalAs(UnmanagedType.U1)] bool  isWhiteBoardSharing();
        [return: MarshalAs(UnmanagedType.U1)] bool  isAudioLocked();
        [return: MarshalAs(UnmanagedType.U1)] bool  isVideoLocked();
        [return: MarshalAs(UnmanagedType.U1)] bool  isVideoMute();
        [return: MarshalAs(UnmanagedType.U1)] bool  isAudioMute();
        [return: MarshalAs(UnmanagedType.U1)] bool  isVideoDeviceDisconnected();
        [return: MarshalAs(UnmanagedType.U1)] bool  isAudioDeviceDisconnected();

        [return: MarshalAs(UnmanagedType.U1)] bool  isDailIn();
        [return: MarshalAs(UnmanagedType.U1)] bool  isRoomExtension();

        string      getPid();
        string      getName();
        string      getHeadshotUrl();
        string      getHeadshotUrlWithSize(int size);
        string      getInitialsAvatarName();
        /// <summary>
        /// Returned as a 64-bit long rather than a color type, so the caller converts it to
        /// whatever color form its UI needs.
        /// </summary>
        long        getHeadshotColor();
        ENqiStatus  getNqiStatus();
    }
}
