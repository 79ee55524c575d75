/*
 * Keeps a single debug panel window for the app. It is created on the first Show, registered with
 * the main monitor window, and reused afterwards. Closing it only hides it, so it stays alive
 * until Clean unhooks the closing handler, unregisters it, closes it and calls its Clean; the next
 * Show then builds a fresh window.
 */
using RoomsHost.Utils.Base;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.Windows;
using RoomsHost.Views.Bases;
using RoomsHost.Views.DebugPanel;
using System.ComponentModel;
using System.Windows;


namespace RoomsHost.Utils.Manager;

public class DebugPanelManger: RoomsBaseClass
{
    public static DebugPanelManger Instance = new DebugPanelManger();

    private DebugPanelWindow? debugPanelWindow;

    public DebugPanelWindow? DebugPanelWindow { get => debugPanelWindow;  }

    public void Show()
    {
        LogTransInfo logTransInfo = new LogTransInfo();
        LogInfo($"Start", logTransInfo);

        if (debugPanelWindow == null)
        {
            debugPanelWindow = new DebugPanelWindow();
            debugPanelWindow.Closing += DebugPanelWindow_Closing;
            WindowManager.Instance.MainMonitorWindow?.AddWpfSubWindow(debugPanelWindow, WindowPriority.DebugPanel, logTransInfo);
        }

        // A hidden or never-shown window is shown; one that is already visible is restored from
        // minimized and brought to the front.
        if (!debugPanelWindow.IsVisible)
        {
            debugPanelWindow.Show();
        }
        else
        {
            debugPanelWindow.WindowState = WindowState.Normal;
            debugPanelWindow.ShowForeground(logTransInfo);
        }

        LogInfo($"End", logTransInfo);
    }

    private void DebugPanelWindow_Closing(object? sender, CancelEventArgs e)
    {
        // Cancelling the close and hiding instead keeps the same window object for the next Show.
        e.Cancel = true;
        debugPanelWindow!.Hide();
    }

    public void Clean()
    {
        LogTransInfo logTransInfo = new LogTransInfo();
        LogInfo($"Start", logTransInfo);

        if (debugPanelWindow == null)
        {
            LogInfo($"Return", logTransInfo);
            return;
        }

        // The handler must be removed before Close; otherwise it would cancel the close and merely
        // hide the window.
        debugPanelWindow.Closing -= DebugPanelWindow_Closing;
        WindowManager.Instance.MainMonitorWindow?.RemoveSubWindow(debugPanelWindow, logTransInfo);
        debugPanelWindow.Close();
        debugPanelWindow.Clean(logTransInfo);
        debugPanelWindow = null;

        LogInfo($"End", logTransInfo);
    }
}
