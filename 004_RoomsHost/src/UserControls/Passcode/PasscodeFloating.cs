/*
 * Hosts a passcode panel in a floating window on the main monitor window, and closes that window
 * when the panel reports a negative result. The constructor subscribes to the panel's
 * DialogResult, and the handler closes the window only when the result is false. Show and Close
 * both reset the panel before calling the base method, so each opening starts with an empty entry.
 * Show then gives focus to the entry box.
 */
using System.Runtime.CompilerServices;
using RoomsHost.UserControls.Floating;
using RoomsHost.Utils.Windows;

namespace RoomsHost.UserControls.Passcode;

public class PasscodeFloating<TContent> : WindowFloatingControl<TContent>
    where TContent : FloatingContent, IPasscodePanel, new()
{
    public PasscodeFloating() : base(WindowManager.Instance.MainMonitorWindow)
    {
        PasscodePanel.DialogResult += PasscodePanel_DialogResult;
    }

    private void PasscodePanel_DialogResult(object sender, Common.Models.TransEntity<bool> e)
    {
        var isOk = e.Data;
        var logInfo = new Utils.Logger.LogTransInfo(e.LogTransInfo);
        LogInfo($"Start,isOk={isOk}", logInfo);
        // Only a false result (Cancel) closes the window here. A true result is just logged and
        // leaves the window open.
        if (!isOk)
        {
            Close();
        }

        LogInfo("End", logInfo);
    }

    public IPasscodePanel PasscodePanel => content;

    public override void Close([CallerMemberName] string callerMemberName = "Unknow",
        [CallerFilePath] string callerFilePath = "Unknow")
    {
        // The panel is reset before the window closes, so reopening it shows no leftover passcode
        // or error.
        PasscodePanel.Reset();
        base.Close();
    }

    public override void Show([CallerMemberName] string callerMemberName = "Unknow",
        [CallerFilePath] string callerFilePath = "Unknow")
    {
        // A second Show while the window is already open would otherwise reset the panel and wipe
        // what the user has typed.
        if (IsShow)
        {
            LogWarn($"Return,IsShow={IsShow}");
            return;
        }

        PasscodePanel.Reset();
        base.Show();
        // Focus is requested after base.Show because the box can only take focus once its window
        // is shown.
        PasscodePanel.FocusPasswordBox();
    }
}
