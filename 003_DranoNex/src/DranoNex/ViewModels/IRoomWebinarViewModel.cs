/*
 * Declares the COM-visible contract for the webinar view model behind a hosted web view. It
 * supplies the user agent, the webinar URL and the try-again status, and takes in navigation start
 * and completion, init failure codes and a separate web view sink. It also exposes OnLeaveWebinar.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace DranoNex
{
    [Guid("B726EFB8-9553-4F61-B559-D09DAA43B8DD"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public partial interface IRoomWebinarViewModel : INotifyPropertyChanged, ViewModels.IViewModel, IRoomWebinarViewModelNative
    {
        new event PropertyChangedEventHandler PropertyChanged;

        event OnLeaveWebinarDelegate OnLeaveWebinar;

        void addSink(IRoomWebinarViewModelSink sink);
        void removeSink(IRoomWebinarViewModelSink sink);
        /// <summary>
        /// ISharpWebviewSink is a sink type separate from the IRoomWebinarViewModelSink handled by
        /// addSink and removeSink.
        /// </summary>
        void setWebviewSink(ISharpWebviewSink viewSink);
        void navigateStarting();
        /// <summary>
        /// The outcome arrives as a one-byte bool together with a free-form status string.
        /// </summary>
        void navigateCompleted([MarshalAs(UnmanagedType.U1)] bool success, string webviewStatus);
        string getUserAgent();
        [return: MarshalAs(UnmanagedType.U1)]
        bool getWebinarTryAgainStatus();
        string getWebinarUrl([MarshalAs(UnmanagedType.U1)] bool requestHtml);
        /// <summary>
        /// The failure reason is a plain int, not an enum.
        /// </summary>
        void initFailed(int ereason);
        void init();
        void clean();

        public delegate void OnLeaveWebinarDelegate();
    }
}
