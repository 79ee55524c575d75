/*
 * Adapts UpgradeViewModel to IUIController and adds mock methods that raise its upgrade events
 * directly, so upgrade screens can be driven without a real upgrade. Each mock logs at warning
 * level with a [Mock] tag before and after raising its event.
 */
using DranoNex.ViewModels;
using RoomsHost.Common.Interfaces;
using RoomsHost.Utils.Logger;
using System.Windows;
using DranoNex;

namespace RoomsHost.Common.UIControllers
{
    public class UIUpgradeViewModel : UpgradeViewModel, IUIController
    {
        public void initialize()
        {
            init();
        }

        public void MockUpgradeStatus(bool isShowUpgrade)
        {
            Log.Instance.Warn($"[Mock],isShowUpgrade={isShowUpgrade},Start");
            // Maps true to the Start upgrading status and false to End.
            raise_OnSyncUpgradingStatus(isShowUpgrade ? EUpgradingStatus.Start : EUpgradingStatus.End);
            Log.Instance.Warn("[Mock],End");
        }

        public void MockFocusUpgradeStatus(bool isShowFocusUpgrade)
        {
            Log.Instance.Warn($"[Mock],isShowFocusUpgrade={isShowFocusUpgrade},Start");
            if (isShowFocusUpgrade)
            {
                // Showing the forced-upgrade view sends Forbidden for both verify results with
                // reason AllowToHalt; hiding it sends Allowable twice with reason None.
                raise_OnVerifyUpgradeInfo(EVerifyUpgradeResult.Forbidden, EVerifyUpgradeResult.Forbidden, EForceUpgradeReason.AllowToHalt);
            }
            else
            {
                raise_OnVerifyUpgradeInfo(EVerifyUpgradeResult.Allowable, EVerifyUpgradeResult.Allowable, EForceUpgradeReason.None);
            }
            Log.Instance.Warn("[Mock],End");
        }

        public void MockUpgradingResult(bool isSuccussed)
        {
            Log.Instance.Warn($"[Mock],isSuccussed={isSuccussed},Start");
            // Maps true to Successful and false to Failed.
            raise_OnSyncUpgradingResult(isSuccussed ? EUpgradingResult.Successful : EUpgradingResult.Failed);
            Log.Instance.Warn("[Mock],End");
        }
    }
}
