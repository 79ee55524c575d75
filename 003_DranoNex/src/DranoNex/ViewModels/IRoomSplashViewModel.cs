/*
 * Declares the COM-visible, IDispatch-based contract for the room splash view model. It has
 * lifecycle calls (init, clean, checkNextStep), sink registration, and a set of events whose
 * parameterless delegates name which screen (pair, select room, home, recover meeting, webinar
 * loading) comes next. The fixed Guid is the interface's COM identity, so changing it breaks COM
 * clients bound to the old one.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace DranoNex
{

    [Guid("7534B2F0-89B7-4c42-A834-6E131E9701A3"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public partial interface IRoomSplashViewModel : INotifyPropertyChanged, ViewModels.IViewModel, IRoomSplashViewModelNative
    {
        /// <summary>
        /// Redeclared with new so this interface has its own PropertyChanged member, hiding the one
        /// from INotifyPropertyChanged; one public event on an implementing class can satisfy both.
        /// </summary>
        new event PropertyChangedEventHandler PropertyChanged;

        event OnShowPairUiDelegate OnShowPairUi;
        event OnShowSelectRoomUiDelegate OnShowSelectRoomUi;
        event OnShowHomeUiDelegate OnShowHomeUi;
        event OnShowRecoverMeetingUiDelegate OnShowRecoverMeetingUi;
        event OnJoinWebinarDelegate OnJoinWebinar;
        event OnShowWebinarLoadingPageDelegate OnShowWebinarLoadingPage;
        event OnHideWebinarLoadingPageDelegate OnHideWebinarLoadingPage;
        void addSink(IRoomSplashViewModelSink sink);
        void removeSink(IRoomSplashViewModelSink sink);
        void init();
        void clean();
        void checkNextStep();

        void bindDisplayInfo(string id);
        /// <summary>
        /// U1 marshals the bool as a single byte (zero false, nonzero true) rather than the default
        /// four-byte Win32 BOOL; the same attribute recurs throughout these interfaces.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool isLoadingWebinarPanelist();

        public delegate void OnShowPairUiDelegate();

        public delegate void OnShowSelectRoomUiDelegate();

        public delegate void OnShowHomeUiDelegate();

        public delegate void OnShowRecoverMeetingUiDelegate();

        /// <summary>
        /// The window handle is passed as a 64-bit long rather than an IntPtr.
        /// </summary>
        public delegate void OnJoinWebinarDelegate(long hwnd);

        public delegate void OnShowWebinarLoadingPageDelegate();

        public delegate void OnHideWebinarLoadingPageDelegate();

    }
}
