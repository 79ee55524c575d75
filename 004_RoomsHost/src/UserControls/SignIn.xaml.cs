/*
 * A sign-in panel that turns its two button clicks into the bubbling routed events SignInClick and
 * PairingCodeClick. Ancestors can handle these through AddHandler or through the event wrappers.
 */
using System.Windows;
using System.Windows.Input;
using RoomsHost.Utils.Logger;

namespace RoomsHost.UserControls;

/// <summary>
/// SignIn.xaml 的交互逻辑
/// </summary>
public partial class SignIn
{
    /// <summary>
    /// Bubble routing lets any ancestor element handle the click without a reference to this
    /// control.
    /// </summary>
    public static readonly RoutedEvent SignInClickEvent = EventManager.RegisterRoutedEvent("SignInClick",
        RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(SignIn));

    public static readonly RoutedEvent PairingCodeClickEvent = EventManager.RegisterRoutedEvent("PairingCodeClick",
        RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(SignIn));

    public SignIn()
    {
        InitializeComponent();
    }

    public event RoutedEventHandler SignInClick
    {
        add { AddHandler(SignInClickEvent, value); }
        remove { RemoveHandler(SignInClickEvent, value); }
    }

    public event RoutedEventHandler PairingCodeClick
    {
        add { AddHandler(PairingCodeClickEvent, value); }
        remove { RemoveHandler(PairingCodeClickEvent, value); }
    }

    private void SignButton_Click(object sender, RoutedEventArgs e)
    {
        // Logged at warning level with the pointer position relative to this control; GetPosition
        // is called once for each coordinate.
        Log.Instance.Warn(
            $"Click sign in button, MousePosition=({Mouse.GetPosition(this).X},{Mouse.GetPosition(this).Y})");

        // The event's Source is set to this control rather than the inner button, so handlers see
        // SignIn as the origin.
        RaiseEvent(new RoutedEventArgs(SignInClickEvent, this));
    }

    private void PairingCodeButton_Click(object sender, RoutedEventArgs e)
    {
        Log.Instance.Warn(
            $"Click pairing code button, MousePosition=({Mouse.GetPosition(this).X},{Mouse.GetPosition(this).Y})");

        RaiseEvent(new RoutedEventArgs(PairingCodeClickEvent, this));
    }
}
