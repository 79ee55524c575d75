/*
 * Exposes one meeting participant to the view. Name, initials and the mobile flag are bindable
 * state with their own change events. Separate push events cover audio status, audio connection,
 * headshot URL, network quality, reactions and room extension. Getter methods return the same
 * kinds of values on demand, so a consumer can read current values once and then follow the
 * events, and sinks can be attached and removed.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;


namespace DranoNex
{
    public partial interface IParticipantViewModel : ViewModels.IViewModel, IParticipantViewModelNative, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler? PropertyChanged;
        /// <summary>
        /// Name pairs with OnName, which hands the new value to listeners; getName below is a
        /// method returning the same kind of string.
        /// </summary>
        string                                  Name                                { get; }
        public delegate void                    OnNameDelegate(string name);
        event OnNameDelegate                    OnName;

        string                                  InitialsAvatarName                  { get; }
        public delegate void                    OnInitialsAvatarNameDelegate(string initialsAvatarName);
        event OnInitialsAvatarNameDelegate      OnInitialsAvatarName;

        /// <summary>
        /// The getter carries U1 marshalling, so the flag crosses interop as one byte. The
        /// OnIsMobileUser parameter is marshalled the same way, and getIsMobileUser gives a method
        /// form.
        /// </summary>
        bool                                    IsMobileUser { [return: MarshalAs(UnmanagedType.U1)] get; }
        public delegate void                    OnIsMobileUserDelegate([MarshalAs(UnmanagedType.U1)] bool isMobileUser);
        event OnIsMobileUserDelegate            OnIsMobileUser;

        public delegate void                    OnAudioUpdateDelegate(EAudioStatus audioStatus);
        event OnAudioUpdateDelegate             OnAudioUpdate;

        delegate void                           OnAudioConnectionStateUpdateDelegate(EAudioConnectionState state);
        event OnAudioConnectionStateUpdateDelegate OnAudioConnectionStateUpdate;

        public delegate void                    OnHeadShotUrlUpdatedDelegate(string headurl);
        event OnHeadShotUrlUpdatedDelegate      OnHeadShotUrlUpdated;

        public delegate void                    OnNqiDataUpdateDelegate(ENqiStatus  status);
        event OnNqiDataUpdateDelegate           OnNqiDataUpdate;

        /// <summary>
        /// Reactions arrive as two separate events: a value from the EReactionAction enum and a
        /// feeling string, each with its own getter further down.
        /// </summary>
        public delegate void                    OnUpdateReactionFeedbackDelegate(EReactionAction feedback);
        event OnUpdateReactionFeedbackDelegate  OnUpdateReactionFeedback;

        public delegate void                    OnUpdateReactionFeelingDelegate(string feeling);
        event OnUpdateReactionFeelingDelegate   OnUpdateReactionFeeling;

        public delegate void                    OnIsRoomExtensionUpdatedDelegate([MarshalAs(UnmanagedType.U1)] bool isRoomExtension);
        /// <summary>
        /// This is the only event in this interface with a nullable annotation, so the compiler
        /// treats it as possibly empty and code raising it needs a null check.
        /// </summary>
        event OnIsRoomExtensionUpdatedDelegate? OnIsRoomExtensionUpdated;

        void                        init();
        void                        clean();
        void                        addSink(IParticipantViewModelSink sink);
        void                        removeSink(IParticipantViewModelSink sink);
        string                      getName();

        [return: MarshalAs(UnmanagedType.U1)] bool isAvaDelegate();
        /// <summary>
        /// Returns a 64-bit numeric id, separate from the string that getPid returns.
        /// </summary>
        long                        getModelId();
        string                      getPid();
        [return: MarshalAs(UnmanagedType.U1)] bool isMute();
        EAudioStatus                getAudioStatus();
        EAudioConnectionState       getAudioConnectionState();
        string                      getHeadshotUrl();
        long                        getHeadshotColor();
        string                      getInitialsAvatarName();

        [return: MarshalAs(UnmanagedType.U1)]  bool isMe();
        [return: MarshalAs(UnmanagedType.U1)]  bool isWebinarSpeaker();

        EReactionAction             getReactionFeedback();
        string                      getReactionFeeling();
        [return: MarshalAs(UnmanagedType.U1)]  bool isRoomExtension();
        [return: MarshalAs(UnmanagedType.U1)]  bool isDailIn();
        ENqiStatus                  getNqiStatus();
        [return: MarshalAs (UnmanagedType.U1)] bool isScreenSharing();
        [return: MarshalAs (UnmanagedType.U1)] bool isWhiteboardSharing();
        [return: MarshalAs(UnmanagedType.U1)]  bool getIsMobileUser();
        [return: MarshalAs(UnmanagedType.U1)]  bool getMediaReconnection();
    }
}
