using System.Windows.Automation.Peers;

namespace RoomsHost.Utils.Automation;

/// <summary>
/// Automation peer of the rooms windows: the window's own type name is its class name, so UI
/// tests can tell the windows apart.
/// </summary>
public class RoomsWindowAutomationPeer : WindowAutomationPeer
{
    public RoomsWindowAutomationPeer(Window owner) : base(owner)
    {
    }

    protected override string GetClassNameCore() => Owner.GetType().Name;
}
