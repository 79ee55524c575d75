using System.Windows;
using System.Windows.Controls;

namespace RoomsHost.UserControls;

/// <summary>
/// Shows the breakout room's name in the V2 meeting-info layout; hidden outside a breakout room.
/// </summary>
public class BreakoutRoomInfoIndicatorV2 : UserControl
{
    public static readonly DependencyProperty BreakoutRoomNameProperty =
        DependencyProperty.Register(nameof(BreakoutRoomName), typeof(string), typeof(BreakoutRoomInfoIndicatorV2),
            new PropertyMetadata(string.Empty, OnBreakoutRoomNameChanged));

    private readonly TextBlock _nameText = new TextBlock { VerticalAlignment = VerticalAlignment.Center };

    public BreakoutRoomInfoIndicatorV2()
    {
        Content = _nameText;
        // Starts collapsed because the empty default name never raises the change callback.
        Visibility = Visibility.Collapsed;
    }

    public string BreakoutRoomName
    {
        get => (string)GetValue(BreakoutRoomNameProperty);
        set => SetValue(BreakoutRoomNameProperty, value);
    }

    private static void OnBreakoutRoomNameChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
    {
        if (sender is BreakoutRoomInfoIndicatorV2 indicator)
        {
            var name = args.NewValue as string;
            indicator._nameText.Text = name ?? string.Empty;
            // Null and empty names hide it; a name of only spaces still shows.
            indicator.Visibility = string.IsNullOrEmpty(name) ? Visibility.Collapsed : Visibility.Visible;
        }
    }
}
