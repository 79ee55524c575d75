/*
 * Declares the COM-visible contract for the home settings view model: logout, the welcome prompt
 * and smart QR join toggles, passcode checks with a lock timer, and network status. Each toggle
 * has a setter, a getter and a change event. verifyPassCode returns nothing, while
 * OnVerifyPasscodeResult carries a success flag and a token string.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace DranoNex
{
    [Guid("F507A1D9-C5D2-4034-A200-E5F2C4FD0DCC"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public partial interface ITsHomeSettingViewModel : INotifyPropertyChanged, ViewModels.IViewModel, ITsHomeSettingViewModelNative
    {
        new event PropertyChangedEventHandler PropertyChanged;
        event OnVerifyPasscodeResultDelegate OnVerifyPasscodeResult;
        event OnShowLockAlertDelegate OnShowLockAlert;
        event OnShowLockToastDelegate OnShowLockToast;
        event OnUpdateWelcomePromptDelegate OnUpdateWelcomePrompt;
        event OnUpdateSmartQrJoinDelegate OnUpdateSmartQrJoin;
        event OnNetworkUpdateDelegate OnNetworkUpdate;
        void init();
        void clean();
        void addSink(ITsHomeSettingViewModelSink sink);
        void removeSink(ITsHomeSettingViewModelSink sink);
        void logOut();
        void setWelcomePrompt([MarshalAs(UnmanagedType.U1)] bool ison);
        [return: MarshalAs(UnmanagedType.U1)]
        bool getWelcomePrompt();
        void setSmartQrJoinEnabled([MarshalAs(UnmanagedType.U1)] bool ison);
        [return: MarshalAs(UnmanagedType.U1)]
        bool isSmartQrJoinEnabled();
        /// <summary>
        /// Answers whether a passcode is required, as a one-byte bool.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool isShouldPassCode();
        void verifyPassCode(string code, string token);
        /// <summary>
        /// Resetting the lock timer and disposing it are separate calls.
        /// </summary>
        void resetPassCodeLockTimer();
        void disposeLockTimer();

        /// <summary>
        /// Gives the current network state; OnNetworkUpdate carries later changes as a one-byte
        /// bool.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool getNetworkStatus();

        /// <summary>
        /// The success flag is one byte, and the token travels as a plain string.
        /// </summary>
        public delegate void OnVerifyPasscodeResultDelegate([MarshalAs(UnmanagedType.U1)] bool isSuccess, string token);
        public delegate void OnShowLockAlertDelegate();
        public delegate void OnShowLockToastDelegate();
        public delegate void OnUpdateWelcomePromptDelegate([MarshalAs(UnmanagedType.U1)] bool isOn);
        public delegate void OnUpdateSmartQrJoinDelegate([MarshalAs(UnmanagedType.U1)] bool isOn);
        public delegate void OnNetworkUpdateDelegate([MarshalAs(UnmanagedType.U1)] bool isAvaiable);
    }
}
