using System.Windows;

namespace RoomsHost.Utils.VirtualKeyboard
{
    /// <summary>
    /// Attached behaviour: an element with EnableVirtualKeyboard set shows the on-screen keyboard
    /// while it holds the focus and hides it when the focus leaves. Setting it again on a focused
    /// element brings the keyboard back at once.
    /// </summary>
    public static class KeyboardBehavior
    {
        public static readonly DependencyProperty EnableVirtualKeyboardProperty =
            DependencyProperty.RegisterAttached("EnableVirtualKeyboard", typeof(bool), typeof(KeyboardBehavior),
                new PropertyMetadata(false, OnEnableVirtualKeyboardChanged));

        public static bool GetEnableVirtualKeyboard(DependencyObject element) => (bool)element.GetValue(EnableVirtualKeyboardProperty);

        public static void SetEnableVirtualKeyboard(DependencyObject element, bool value) => element.SetValue(EnableVirtualKeyboardProperty, value);

        private static void OnEnableVirtualKeyboardChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is not UIElement element)
            {
                return;
            }
            element.GotFocus -= Element_GotFocus;
            element.LostFocus -= Element_LostFocus;
            if (e.NewValue is true)
            {
                element.GotFocus += Element_GotFocus;
                element.LostFocus += Element_LostFocus;
                if (element.IsKeyboardFocusWithin)
                {
                    VirtualKeyboardHelper.ShowVirtualKeyboard(nameof(KeyboardBehavior));
                }
            }
        }

        private static void Element_GotFocus(object sender, RoutedEventArgs e)
        {
            VirtualKeyboardHelper.ShowVirtualKeyboard(nameof(KeyboardBehavior));
        }

        private static void Element_LostFocus(object sender, RoutedEventArgs e)
        {
            VirtualKeyboardHelper.HideVirtualKeyboard(nameof(KeyboardBehavior));
        }
    }
}
