/*
 * A RichTextBox that exposes a generic FrameworkElementAutomationPeer, so UI Automation does not
 * see it as an editable text control.
 */
using System.Windows.Automation.Peers;
using System.Windows.Controls;

namespace RoomsHost.UserControls
{
    public class RichTextBoxNoAutoKeyboard : RichTextBox
    {
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new FrameworkElementAutomationPeer(this);
        }
    }
}
