/*
 * Hosts the toolbar's layout popup, along with a border for its items that logs each touch or
 * mouse press under the item's Tag.
 */
using System.Windows.Controls;
using RoomsHost.Utils.Logger;

namespace RoomsHost.Views.Toolbar.Layout;

public partial class PopupLayout : UserControl
{
    public PopupLayout()
    {
        InitializeComponent();
    }
}

public class LayoutItemBorder : Border
{
    protected override void OnTouchDown(System.Windows.Input.TouchEventArgs e)
    {
        Log.Instance.Info(GetLogInfo("Touch", "TouchDown"));
        base.OnTouchDown(e);
    }
    protected override void OnMouseDown(System.Windows.Input.MouseButtonEventArgs e)
    {
        var device = "Mouse";
        // In WPF, a mouse event that carries a stylus device was promoted from touch, so it is
        // logged as Touch.
        if (e.StylusDevice != null)
        {
            device = "Touch";
        }
        Log.Instance.Info(GetLogInfo(device, "MouseDown"));
        base.OnMouseDown(e);
    }
    private string GetLogInfo(string device, string eventName)
    {
        // Items that have no Tag are logged as "Unknow".
        var item = Tag?.ToString() ?? "Unknow";
        return $"LayoutUpdate,SelectedItem,Item={item},Event={eventName},Device={device}";
    }
}
