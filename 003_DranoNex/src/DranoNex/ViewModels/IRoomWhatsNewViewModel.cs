/*
 * Declares the COM-visible contract for the What's New view model, which supplies a slim URL, a
 * full-screen URL and an indexed full-screen URL. It also tracks whether content is displayed,
 * whether it is full screen, and at which index. The three events mirror the isWhatsNewDisplay,
 * isWhatsNewFullScreen and getWhatsNewFullScreenIndex getters, so handlers can follow changes
 * without polling.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace DranoNex
{
    [Guid("839AD83E-3B14-46A3-852A-CBADE677D30B"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public partial interface IRoomWhatsNewViewModel : INotifyPropertyChanged, ViewModels.IViewModel, IRoomWhatsNewViewModelNative
    {

        new event PropertyChangedEventHandler PropertyChanged;

        event OnWhatsNewSlimDisplayChangedDelegate OnWhatsNewSlimDisplayChanged;
        event OnWhatsNewFullScreenChangedDelegate OnWhatsNewFullScreenChanged;
        event OnWhatsNewFullScreenIndexChangedDelegate OnWhatsNewFullScreenIndexChanged;

        void addSink(IRoomWhatsNewViewModelSink sink);
        void removeSink(IRoomWhatsNewViewModelSink sink);

        void init();
        void clean();

        string getWhatsNewSlimUrl();
        string getWhatsNewFullUrl();
        [return: MarshalAs(UnmanagedType.U1)]
        bool isWhatsNewDisplay();
        [return: MarshalAs(UnmanagedType.U1)]
        bool isWhatsNewFullScreen();
        /// <summary>
        /// Takes the page index as a 32-bit int; the interface puts no range on it.
        /// </summary>
        string getWhatsNewFullUrlWithIndex(int index);
        int getWhatsNewFullScreenIndex();
        /// <summary>
        /// Takes a one-byte bool flag.
        /// </summary>
        void setWhatsNewPseudo([MarshalAs(UnmanagedType.U1)] bool pseudo);

        /// <summary>
        /// Each delegate carries the new value of the matching getter: display flag, full-screen
        /// flag, or index.
        /// </summary>
        public delegate void OnWhatsNewSlimDisplayChangedDelegate([MarshalAs(UnmanagedType.U1)] bool isDisplay);
        public delegate void OnWhatsNewFullScreenChangedDelegate([MarshalAs(UnmanagedType.U1)] bool isFull);
        public delegate void OnWhatsNewFullScreenIndexChangedDelegate(int index);

    }
}
