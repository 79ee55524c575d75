/*
 * A control that starts a fade-in storyboard and rests at half opacity when ShowControl turns
 * true, and goes fully transparent when ShowControl turns false. Moving the mouse over it replays
 * the same storyboard. The control is its own DataContext, so its XAML binds to its own
 * properties.
 */
using RoomsHost.Utils.Logger;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace RoomsHost.UserControls.Touch;

/// <summary>
/// TouchArrowButton.xaml 的交互逻辑
/// </summary>
public partial class TouchArrowButton : UserControl
{
    Storyboard? _showAnimation;
    private const double NORMAL_OPACITY = 0.5;
    private const double LOW_OPACITY = 0.2;

    public bool ShowControl
    {
        get { return (bool)GetValue(ShowControlProperty); }
        set
        {
            SetValue(ShowControlProperty, value);
        }
    }
    public static readonly DependencyProperty ShowControlProperty =
        DependencyProperty.Register(
            nameof(ShowControl),
            typeof(bool),
            typeof(TouchArrowButton),
            new PropertyMetadata(false, (oo, ee) =>
            {
                if (oo is TouchArrowButton whiteboardControl && ee.NewValue is bool boolValue)
                {
                    whiteboardControl.UpdateOpacity(boolValue);
                }
            }));
    public TouchArrowButton()
    {
        InitializeComponent();
        // Points bindings in this control's XAML at the control itself.
        this.DataContext = this;

        this.MouseEnter += (oo, ee) =>
        {
            // The storyboard runs here only after UpdateOpacity has cached it; before that, the
            // null-conditional call does nothing.
            this._showAnimation?.Begin();
            Log.Instance.Debug($"[TouchArrowButton]<{GetHashCode()}> show:{ShowControl}, mouse enter show animation!");
        };
    }
    /// <summary>
    /// Looks up the "showAnimation" resource on first use and caches it. It returns false if the
    /// resource is missing or is not a Storyboard.
    /// </summary>
    private bool CheckShowAnimationReady()
    {
        if (this._showAnimation == null)
        {
            if (this.Resources["showAnimation"] is Storyboard showAnimation)
            {
                this._showAnimation = showAnimation;
            }
        }
        return this._showAnimation != null;
    }
    private void UpdateOpacity(bool value)
    {
        Log.Instance.Info($"[TouchArrowButton]<{GetHashCode()}> show:{value}, start!");
        if (value)
        {
            // Sets half opacity as the base before the storyboard runs.
            this.Opacity = NORMAL_OPACITY;
            if (CheckShowAnimationReady())
            {
                this._showAnimation!.Begin();
                Log.Instance.Debug($"[TouchArrowButton]<{GetHashCode()}> show:{ShowControl}, show animation!");
            }
        }
        else
        {
            // Stopping the storyboard removes its animated value first, so the local Opacity of 0
            // set next can take effect.
            this._showAnimation!.Stop();
            this.Opacity = 0;
            Log.Instance.Debug($"[TouchArrowButton]<{GetHashCode()}> show:{ShowControl}, hide!");
        }
        Log.Instance.Info($"[TouchArrowButton]<{GetHashCode()}> show:{value}, end!");
    }
}
