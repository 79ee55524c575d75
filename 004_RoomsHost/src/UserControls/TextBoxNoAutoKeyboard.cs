/*
 * A TextBox that exposes a generic FrameworkElementAutomationPeer in place of its text-box peer.
 */
using System.Windows.Automation.Peers;
using System.Windows.Controls;

namespace RoomsHost.UserControls
{
    public class TextBoxNoAutoKeyboard : TextBox
    {
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new FrameworkElementAutomationPeer(this);
        }
    }
}
