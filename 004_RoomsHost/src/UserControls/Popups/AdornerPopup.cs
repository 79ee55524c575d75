using RoomsHost.Utils.Logger;
using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace RoomsHost.UserControls.Popups;

/// <summary>
/// A popup drawn in the adorner layer of its target's window instead of a separate popup window,
/// placed by Placement and the offsets like a Popup. With StaysOpen false a press outside the child
/// and the target closes it.
/// </summary>
public class AdornerPopup
{
    private readonly FrameworkElement _owner;
    private FrameworkElementAdorner _adorner;
    private AdornerLayer _adornerLayer;
    private Window _window;

    public AdornerPopup(FrameworkElement owner)
    {
        _owner = owner;
    }

    public event EventHandler Opened;

    public event EventHandler Closed;

    public object DataContext { get; set; }

    public FrameworkElement Child { get; set; }

    public FrameworkElement PlacementTarget { get; set; }

    public PlacementMode Placement { get; set; } = PlacementMode.Bottom;

    public PopupAnimation PopupAnimation { get; set; } = PopupAnimation.None;

    public double HorizontalOffset { get; set; }

    public double VerticalOffset { get; set; }

    public CustomPopupPlacementCallback CustomPopupPlacementCallback { get; set; }

    public bool StaysOpen { get; set; } = true;

    public bool IsOpen
    {
        // An Open that finds no adorner layer or no child leaves this false.
        get => _adorner != null;
        set
        {
            // Setting the current value again does nothing, so Close never runs without an
            // adorner.
            if (value == IsOpen)
            {
                return;
            }
            if (value)
            {
                Open();
            }
            else
            {
                Close();
            }
        }
    }

    /// <summary>
    /// Places the open popup again, e.g. after its target moved.
    /// </summary>
    public void RefreshAdorner()
    {
        _adorner?.Refresh();
    }

    internal void OnOpened()
    {
        Opened?.Invoke(this, EventArgs.Empty);
    }

    internal void OnClosed()
    {
        Closed?.Invoke(this, EventArgs.Empty);
    }

    private void Open()
    {
        var target = PlacementTarget ?? _owner;
        // GetAdornerLayer gives null when no adorner decorator sits above the target; the popup
        // then stays closed.
        _adornerLayer = target == null || Child == null ? null : AdornerLayer.GetAdornerLayer(target);
        if (_adornerLayer == null)
        {
            Log.Instance.Warn($"{nameof(AdornerPopup)},Open,no adorner layer or child,Target={target}");
            return;
        }
        _adorner = new FrameworkElementAdorner(Child, target, this, HorizontalOffset, VerticalOffset, CustomPopupPlacementCallback);
        _adornerLayer.Add(_adorner);
        if (PopupAnimation == PopupAnimation.Fade)
        {
            Child.BeginAnimation(UIElement.OpacityProperty, new DoubleAnimation(0, 1, TimeSpan.FromMilliseconds(200)));
        }
        _window = Window.GetWindow(target);
        // Preview handlers on the window see a press before any element inside can handle it.
        if (!StaysOpen && _window != null)
        {
            _window.PreviewMouseDown += OnWindowPreviewPress;
            _window.PreviewTouchDown += OnWindowPreviewPress;
        }
    }

    private void Close()
    {
        if (_window != null)
        {
            _window.PreviewMouseDown -= OnWindowPreviewPress;
            _window.PreviewTouchDown -= OnWindowPreviewPress;
            _window = null;
        }
        // Cleared first so IsOpen is already false while the adorner is removed.
        var adorner = _adorner;
        _adorner = null;
        _adornerLayer?.Remove(adorner);
        _adornerLayer = null;
        adorner.DisconnectChild();
    }

    private void OnWindowPreviewPress(object sender, InputEventArgs e)
    {
        // A press on the child or on the target leaves the popup open, so the target's own
        // handling of the press decides.
        if (e.OriginalSource is DependencyObject source && (IsWithin(source, Child) || IsWithin(source, PlacementTarget ?? _owner)))
        {
            return;
        }
        IsOpen = false;
    }

    private static bool IsWithin(DependencyObject source, FrameworkElement element)
    {
        // IsAncestorOf takes only visuals, so any other source matches only when it is the element
        // itself.
        return element != null && (source == element || (source is System.Windows.Media.Visual && element.IsAncestorOf(source)));
    }
}
