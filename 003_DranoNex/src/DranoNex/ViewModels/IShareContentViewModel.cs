/*
 * Declares the COM-visible contract for the shared-content view model. The share view port and the
 * textual speaking indicator are each exposed as a property, a getter and a change event. A
 * thumbnail getter and boolean queries report the kind of sharing (whiteboard, presentation, HDMI,
 * AirPlay, camera). setScreenSharingCellSize and bindDisplayInfo pass layout and display context
 * in.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace DranoNex
{
    [Guid("CE6F2D50-852E-4A39-8E6B-1DDF20BAB16B"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public partial interface IShareContentViewModel : INotifyPropertyChanged, ViewModels.IViewModel, IShareContentViewModelNative
    {
        new event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The same kind of value is available through getShareViewPort, and OnShareViewPort passes
        /// the new view port to handlers.
        /// </summary>
        IViewPortViewModel ShareViewPort { get; }

        event OnShareViewPortDelegate OnShareViewPort;

        IParticipantViewModel TextualSpeakingIndicator { get; }
        event OnTextualSpeakingIndicatorDelegate OnTextualSpeakingIndicator;
        /// <summary>
        /// Carries the same one-byte flag that getIsContentOnly returns.
        /// </summary>
        event OnIsContentOnlyChangedDelegate OnIsContentOnlyChanged;
        event OnScreenSharingUpdateDelegate OnScreenSharingUpdate;
        void init();
        void clean();
        void addSink(IShareContentViewModelSink sink);
        void removeSink(IShareContentViewModelSink sink);
        IViewPortViewModel getShareViewPort();
        [return: MarshalAs(UnmanagedType.U1)]
        bool getIsContentOnly();
        IParticipantViewModel getTextualSpeakingIndicator();
        DranoNex.IThumbnailViewModel getThumbnail();
        void bindDisplayInfo(string id);
        [return: MarshalAs(UnmanagedType.U1)]
        bool isWhiteboardSharing();
        [return: MarshalAs(UnmanagedType.U1)]
        bool isPresentationMode();
        [return: MarshalAs(UnmanagedType.U1)]
        bool isHDMISharing();
        [return: MarshalAs(UnmanagedType.U1)]
        bool isAirplaySharing();
        [return: MarshalAs(UnmanagedType.U1)]
        bool isCameraSharingOrPreview();
        /// <summary>
        /// Width and height are doubles, so fractional layout sizes pass through without rounding.
        /// </summary>
        void setScreenSharingCellSize(double width, double height);
        public delegate void OnShareViewPortDelegate(IViewPortViewModel shareViewPort);
        public delegate void OnIsContentOnlyChangedDelegate([MarshalAs(UnmanagedType.U1)] bool isContentOnly);
        public delegate void OnTextualSpeakingIndicatorDelegate(IParticipantViewModel textualSpeakingIndicator);

        /// <summary>
        /// The single parameter, isSharingMinimize, is a one-byte bool.
        /// </summary>
        public delegate void OnScreenSharingUpdateDelegate([MarshalAs(UnmanagedType.U1)] bool isSharingMinimize);
    }
}
