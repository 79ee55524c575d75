using System.Text;
using System.Windows;
using System.Windows.Automation.Peers;
using RoomsHost.Utils.Logger;

namespace RoomsHost.Common.Helpers
{
    /// <summary>
    /// Writes the automation tree of the application's windows to the log (for feedback and the
    /// debug panel's snapshot), one line per element, indented by depth.
    /// </summary>
    public static class AutomationElementTreeHelper
    {
        public static void PrintVisualTree(LogTransInfo logTransInfo)
        {
            var dispatcher = Application.Current?.Dispatcher;
            if (dispatcher is null)
            {
                Log.Instance.Warn("Return,no application", logTransInfo);
                return;
            }
            // Windows and their peers belong to the UI thread.
            if (!dispatcher.CheckAccess())
            {
                // Invoke blocks until the UI thread has logged the whole tree, so every line is
                // written when this call returns.
                dispatcher.Invoke(() => PrintVisualTree(logTransInfo));
                return;
            }
            // One LogTransInfo built from the caller's is shared by the Start line, every window
            // line and the End line.
            var transToken = new LogTransInfo(logTransInfo);
            Log.Instance.Info("Start", transToken);
            foreach (Window window in Application.Current.Windows)
            {
                // Each window gets one log entry that holds its whole tree.
                var stringBuilder = new StringBuilder();
                AppendPeer(stringBuilder, UIElementAutomationPeer.CreatePeerForElement(window), 0);
                Log.Instance.Info(stringBuilder.ToString(), transToken);
            }
            Log.Instance.Info("End", transToken);
        }

        private static void AppendPeer(StringBuilder stringBuilder, AutomationPeer peer, int depth)
        {
            if (peer is null)
            {
                return;
            }
            // Each depth level adds two spaces, so a window's grandchild is indented four spaces.
            stringBuilder.Append(' ', depth * 2)
                .Append($"{peer.GetAutomationControlType()},Class={peer.GetClassName()},Name={peer.GetName()},AutomationId={peer.GetAutomationId()},")
                .AppendLine($"Rect={peer.GetBoundingRectangle()},IsOffscreen={peer.IsOffscreen()},IsEnabled={peer.IsEnabled()}");
            var children = peer.GetChildren();
            // GetChildren may return null for a peer without children, and the walk stops there.
            if (children is null)
            {
                return;
            }
            foreach (var child in children)
            {
                AppendPeer(stringBuilder, child, depth + 1);
            }
        }
    }
}
