/*
 * Lets test events show a pairing code through the base view model. initialize runs the base init
 * and subscribes to MockShowPairCode, and clean unsubscribes before the base cleanup. The handler
 * needs exactly two string arguments, the code and a mode.
 */
using DranoNex.ViewModels;
using RoomsHost.Common.Interfaces;
using RoomsHost.Event;
using RoomsHost.Utils.Logger;

namespace RoomsHost.UIController
{
    public class UIRoomHostPairingCodeViewModel : RoomHostPairingCodeViewModel, IUIController
    {
        public void initialize()
        {
            init();
            RoomsEventManager.AddHandler(this, RoomsEventType.MockShowPairCode, OnMockShowPairCode);
        }
        public override void clean()
        {
            RoomsEventManager.RemoveHandler(this, RoomsEventType.MockShowPairCode);
            base.clean();
        }

        private void OnMockShowPairCode(object? sender, RoomsEvent e)
        {
            // A null event or argument array returns without logging; a wrong count or types is
            // logged and then ignored.
            if (e == null || e.Arguments == null)
            {
                return;
            }
            Log.Instance.Info($"Start,e:{e}");
            if (e.Arguments != null && e.Arguments.Length == 2)
            {
                if (e.Arguments[0] is string pairCode)
                {
                    if (e.Arguments[1] is string isProximity)
                    {
                        // This comparison is ordinal and case-sensitive, so "proximity" or any
                        // other mode raises the AirPlay event instead of the PAC one.
                        if(isProximity=="PROXIMITY")
                        {
                            raise_OnPACPairingCode(pairCode);
                        }
                        else
                        {
                            raise_OnAirplayPairingCode(pairCode);
                        }
                    }
                }
            }
            Log.Instance.Info($"End,e:{e}");
        }
    }
}
