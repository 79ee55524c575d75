/*
 * Paints a control with the room background image held by RoomsBackgroundService and tags it with
 * the automation id "background".
 */
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Media;
using static RoomsHost.Service.ServiceCenter;

namespace RoomsHost.UserControls;

class RoomsBackgroundGrid : UserControl
{
    public RoomsBackgroundGrid()
    {
        AutomationProperties.SetAutomationId(this, "background");

        // A VisualBrush draws the shared control as a picture without reparenting it.
        // UniformToFill scales the picture to cover the whole control, keeps its aspect ratio and
        // crops any overflow.
        var brush = new VisualBrush
        {
            Stretch = Stretch.UniformToFill,
            Visual = RoomsBackgroundService.BackgroundImageControl
        };

        Background = brush;
    }
}
