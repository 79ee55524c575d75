/*
 * Supplies the room's pairing codes to the view. PACPairingCode and AirplayPairingCode are each
 * offered as a property, as a change event carrying the new string and as a getter method. Two
 * argument-free bool checks sit alongside them, and sinks can be attached and removed.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace DranoNex
{
    public partial interface IRoomHostPairingCodeViewModel : ViewModels.IViewModel, IRoomHostPairingCodeViewModelNative, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler?   PropertyChanged;

        string                                      PACPairingCode { get; }
        public delegate void                        OnPACPairingCodeDelegate(string pACPairingCode);
        event OnPACPairingCodeDelegate              OnPACPairingCode;

        string                                      AirplayPairingCode { get; }
        public delegate void                        OnAirplayPairingCodeDelegate(string airplayPairingCode);
        event OnAirplayPairingCodeDelegate          OnAirplayPairingCode;

        void                                        addSink(IRoomHostPairingCodeViewModelSink sink);
        void                                        removeSink(IRoomHostPairingCodeViewModelSink sink);
        void                                        init();
        void                                        clean();

        string              getPACPairingCode();
        string              getAirplayPairingCode();
        /// <summary>
        /// These two checks take no arguments and return one-byte marshalled bools.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)] bool  enableOutOfMeetingAirplayFC();
        [return: MarshalAs(UnmanagedType.U1)] bool  enableAirplayBetaLabelFC();
    }
}
