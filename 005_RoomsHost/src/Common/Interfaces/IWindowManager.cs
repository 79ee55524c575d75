/*
 * Declares window and monitor management. It lists monitors and raises MonitorChanged, and maps a
 * device id to a display index or a primary flag. It finds the monitor or RoomsWindow that holds a
 * UI element, and derives design width, height and DPI from pixel size and DPI through out
 * parameters.
 */
using RoomsHost.Common.Models;
using RoomsHost.Views.Bases;
using System;
using System.Collections.Generic;
using System.Windows;

namespace RoomsHost.Common.Interfaces;

public interface IWindowManager
{
    event EventHandler? MonitorChanged;

    List<RoomsMonitor> RoomsMonitors { get; }
    int GetDisplayIndex(string deviceId);

    bool IsPrimaryWindow(string deviceId);

    /// <summary>
    /// Returns RoomsMonitor.Empty when the element has no monitor.
    /// </summary>
    RoomsMonitor GetCurrentMonitorInfo(UIElement element);

    void CalculateDesignSize(int width, int height, int dpiValue,
     out double designWidth, out double designHeight, out double designDpi);

    List<string> GetAllWindowDebugInfo();

    RoomsWindow? GetCurrentRoomsWindow(UIElement element);

    void TryRequestMainWindowManualRefresh(LogTransInfo logTransInfo);
}
