/*
 * Carries softphone call state to the view. Incoming and managed calling, mute, callee name, phone
 * number, avatar URL, room extension and connection state are each pushed through an event and can
 * be read again through a matching getter. A debug text event passes free-form info, and
 * setPlayToneAudio takes a tone path.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace DranoNex
{
    public partial interface IRoomSoftphoneViewModel : ViewModels.IViewModel, IRoomSoftphoneViewModelNative, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler?       PropertyChanged;
        /// <summary>
        /// Every bool in this interface, in event parameters and getter returns alike, crosses
        /// interop as one byte.
        /// </summary>
        delegate void                                   OnIncomingCallUpdateDelegate(    [MarshalAs(UnmanagedType.U1)] bool isIncomingCalling);
        event OnIncomingCallUpdateDelegate              OnIncomingCallUpdate;

        delegate void                                   OnManagedCallUpdateDelegate(    [MarshalAs(UnmanagedType.U1)] bool isManagedCalling);
        event OnManagedCallUpdateDelegate               OnManagedCallUpdate;

        delegate void                                   OnMuteUpdateDelegate(           [MarshalAs(UnmanagedType.U1)] bool isMute);
        event OnMuteUpdateDelegate                      OnMuteUpdate;

        delegate void                                   OnCalleeNameUpdateDelegate(     string name);
        event OnCalleeNameUpdateDelegate                OnCalleeNameUpdate;

        delegate void                                   OnPhoneNumberUpdateDelegate(    string phoneNumber);
        event OnPhoneNumberUpdateDelegate               OnPhoneNumberUpdate;

        delegate void                                   OnAvatarUrlUpdateDelegate(      string avatarUrl);
        event OnAvatarUrlUpdateDelegate                 OnAvatarUrlUpdate;

        delegate void                                   OnRoomExtensionUpdateDelegate([MarshalAs(UnmanagedType.U1)] bool isRoomExtension);
        event OnRoomExtensionUpdateDelegate             OnRoomExtensionUpdate;

        delegate void                                   OnCallConnectStateUpdateDelegate(        [MarshalAs(UnmanagedType.U1)] bool isCallConnected);
        event OnCallConnectStateUpdateDelegate          OnCallConnectStateUpdate;

        /// <summary>
        /// Unlike the other state events here, it has no matching getter in this interface.
        /// </summary>
        delegate void                                   OnDebugTextUpdateDelegate(         string info);
        event OnDebugTextUpdateDelegate                 OnDebugTextUpdate;


        void                                            addSink                 (IRoomSoftphoneViewModelSink sink);
        void                                            removeSink              (IRoomSoftphoneViewModelSink sink);
        void                                            init                    ();
        void                                            clean                   ();

        /// <summary>
        /// There is one getter for each event except OnDebugTextUpdate, so a view can read current
        /// values when it attaches and then follow the updates.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)] bool      getIsIncomingCalling();
        [return: MarshalAs(UnmanagedType.U1)] bool      getIsManagedCalling();
        [return: MarshalAs(UnmanagedType.U1)] bool      getIsMute();
        string                                          getCalleeName();
        string                                          getPhoneNumber();
        string                                          getAvatarUrl();
        [return: MarshalAs(UnmanagedType.U1)] bool      getIsRoomExtension();
        [return: MarshalAs(UnmanagedType.U1)] bool      getIsCallConnected();
        /// <summary>
        /// Takes a single tone path string; IRoomApplicationViewModel.setMeetingTonesPath also
        /// takes a path, but keyed by EToneType.
        /// </summary>
        void                                            setPlayToneAudio(string tonePath);
    }
}
