/*
 * Guards sign-out and application exit behind a passcode prompt, using callbacks supplied through
 * Init. TriggerPasscodeEvent asks IsShouldPassCode whether a passcode is needed. If not, it logs
 * out or exits at once; otherwise it remembers the requested event and shows the panel that
 * matches the touch mode. When the user confirms, the panel's password goes to VerifyPassCode, and
 * the outcome comes back through PassCodeVerfyResult, which either hides the panel and runs the
 * remembered action or shows an error. Init must run before any of this, and Clean closes both
 * panels and detaches the handlers.
 */
using Render.Core;
using RoomsHost.Common.Models;
using RoomsHost.Common.Services;
using RoomsHost.Tracking;
using static RoomsHost.Tracking.DataTracking;
using RoomsHost.UserControls.Passcode;
using RoomsHost.Utils.Base;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.Windows;
using System;
using System.Windows;
using System.Windows.Controls;

namespace RoomsHost.Utils.Manager;

public class PasscodeManager : RoomsBaseClass
{
    //普通面板
    public PasscodeFloating<PasscodePanel> PasscodeFloating { get; } = new PasscodeFloating<PasscodePanel>();

    //触摸面板
    public PasscodeFloating<PasscodePanelTouch> PasscodeFloatingTouch { get; } = new PasscodeFloating<PasscodePanelTouch>();

    /// <summary>
    /// The action waiting on a successful passcode. It is set when the panel is shown for SignOut
    /// or Exit and reset to None when the user cancels.
    /// </summary>
    private PasscodeEvent passcodeEvent = PasscodeEvent.None;

    public Action<LogTransInfo>? LogOut { get; private set; }

    public Action<LogTransInfo>? ApplicationExit { get; private set; }

    public Action<string>? VerifyPassCode { get; private set; }

    public Func<bool>? IsShouldPassCode { get; private set; }

    /// <summary>
    /// Reports only the panel for the current mode, since Show keeps the other one closed.
    /// </summary>
    public bool IsShowPasscode
    {
        get
        {
            if (RoomsApplication.Instance.IsTouchMode)
            {
                return PasscodeFloatingTouch.IsShow;
            }

            return PasscodeFloating.IsShow;
        }
    }

    public void Init(Action<string>? verifyPassCode, Func<bool>? isShouldPassCode, Action<LogTransInfo>? logOut, Action<LogTransInfo>? applicationExit)
    {
        this.VerifyPassCode = verifyPassCode;
        this.IsShouldPassCode = isShouldPassCode;
        this.LogOut = logOut;
        this.ApplicationExit = applicationExit;

        // One handler serves both panels and finds the password through the sender.
        PasscodeFloating.PasscodePanel.DialogResult += PasscodePanel_DialogResult;
        PasscodeFloatingTouch.PasscodePanel.DialogResult += PasscodePanel_DialogResult;
    }



    public void Clean()
    {
        PasscodeFloating.Close();
        PasscodeFloatingTouch.Close();

        PasscodeFloating.PasscodePanel.DialogResult -= PasscodePanel_DialogResult;
        PasscodeFloatingTouch.PasscodePanel.DialogResult -= PasscodePanel_DialogResult;
    }

    public void Show(LogTransInfo logTransInfo)
    {
        LogTransInfo newlogTransInfo = new LogTransInfo(logTransInfo);
        LogInfo($"Start", newlogTransInfo);

        // Opening one panel and closing the other keeps at most one visible, even if the mode
        // changes between calls.
        if (RoomsApplication.Instance.IsTouchMode)
        {
            PasscodeFloatingTouch.Show();
            PasscodeFloating.Close();
        }
        else
        {
            PasscodeFloating.Show();
            PasscodeFloatingTouch.Close();
        }

        LogInfo($"End", newlogTransInfo);
    }

    public void Hide(LogTransInfo logTransInfo)
    {
        LogTransInfo newlogTransInfo = new LogTransInfo(logTransInfo);
        LogInfo($"Start", newlogTransInfo);

        PasscodeFloatingTouch.Close();
        PasscodeFloating.Close();

        LogInfo($"End", newlogTransInfo);
    }

    private void ShowError(LogTransInfo logTransInfo)
    {
        LogTransInfo newlogTransInfo = new LogTransInfo(logTransInfo);
        LogInfo($"Start", newlogTransInfo);

        if (RoomsApplication.Instance.IsTouchMode)
        {
            PasscodeFloatingTouch.PasscodePanel.ShowError();
        }
        else
        {
            PasscodeFloating.PasscodePanel.ShowError();
        }

        LogInfo($"End", newlogTransInfo);
    }

    public void TriggerPasscodeEvent(LogTransInfo logTransInfo, PasscodeEvent e)
    {
        LogTransInfo newlogTransInfo = new LogTransInfo(logTransInfo);

        // This is null when Init gave no IsShouldPassCode callback; in that case neither branch of
        // either case runs and the event is ignored.
        var shouldPassocde = IsShouldPassCode?.Invoke();

        LogInfo($"Start,PasscodeEvent={e},ShouldPasscode=" + shouldPassocde, newlogTransInfo);

        switch (e)
        {
            case PasscodeEvent.SignOut:
                if (shouldPassocde == false)
                {
                    DataTracking.RoomHostStatus.Logout(Tracking.LogoutType.Manual);
                    LogOut?.Invoke(newlogTransInfo);
                }
                else if (shouldPassocde == true)
                {
                    passcodeEvent = e;
                    this.Show(newlogTransInfo);
                }
                break;
            case PasscodeEvent.Exit:
                if (shouldPassocde == false)
                {
                    Log.Instance.Debug("Exit by TriggerPasscodeEvent");
                    ApplicationExit?.Invoke(newlogTransInfo);
                }
                else if (shouldPassocde == true)
                {
                    passcodeEvent = e;
                    this.Show(newlogTransInfo);
                }
                break;
            // Any other event value, such as None, does nothing.
            default:
                break;
        }

        LogInfo($"End", newlogTransInfo);
    }

    public void PassCodeVerfyResult(LogTransInfo logTransInfo, bool isSuccess)
    {
        LogTransInfo newlogTransInfo = new LogTransInfo(logTransInfo);
        LogInfo($"Start,isSuccess={isSuccess}", newlogTransInfo);

        DataTracking.HomeView.VerfyPasscode(isSuccess);

        if (isSuccess)
        {
            this.Hide(newlogTransInfo);

            // SignOut logs out; every other remembered value takes the exit path.
            if (passcodeEvent == PasscodeEvent.SignOut)
            {
                DataTracking.RoomHostStatus.Logout(Tracking.LogoutType.Manual);
                // The null-forgiving calls assume Init supplied both callbacks; a null one throws
                // here.
                LogOut!(newlogTransInfo);
            }
            else
            {
                Log.Instance.Debug("Exit by PassCodeVerfyResult");
                ApplicationExit!(newlogTransInfo);
            }
        }
        else
        {
            // On failure the panel stays open and the remembered event is kept, so a later correct
            // passcode still completes it.
            ShowError(newlogTransInfo);
        }

        LogInfo($"End", newlogTransInfo);
    }

    private void PasscodePanel_DialogResult(object? sender, TransEntity<bool> e)
    {
        LogTransInfo newlogTransInfo = new LogTransInfo(e.LogTransInfo);
        bool isOk = e.Data;

        LogInfo($"Start,isOk={isOk}", newlogTransInfo);

        if (isOk)
        {
            // The password is read from whichever panel raised the result. This method only
            // forwards it and neither waits for nor reads any verification result.
            if (sender is IPasscodePanel passcodePanel)
            {
                this.VerifyPassCode?.Invoke(passcodePanel.Password);
            }
        }
        else
        {
            passcodeEvent = PasscodeEvent.None;
            this.Hide(newlogTransInfo);
        }

        LogInfo($"End", newlogTransInfo);
    }
}
