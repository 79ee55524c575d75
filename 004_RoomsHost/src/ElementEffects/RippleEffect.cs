/*
 * Draws an expanding, fading ripple circle over a WPF element when it is pressed by touch or
 * mouse. RippleEffectOption holds the settings as dependency properties and is attached to an
 * element through the RippleEffectOption attached property. When the element's Loaded handler
 * runs, it reads the attached option and adds a RippleEffectAdorner to the element's adorner
 * layer. The adorner records the press point and runs one storyboard that grows RippleRadius from
 * 0 to the element's diagonal while fading its own Opacity from 1 to 0. Each render clips to a
 * rounded rectangle built from the option's Radius and paints a Fill circle at the press point.
 */
using System;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Animation;
using RoomsHost.Utils.Logger;


namespace RoomsHost.ElementEffects
{
    /// <summary>
    /// Deriving from FrameworkElement lets the option carry a DataContext, which the adorner sets
    /// to the adorned element so bindings on the option without an explicit source resolve against
    /// that element.
    /// </summary>
    public class RippleEffectOption :FrameworkElement
    {
        /// <summary>
        /// Brush for the ripple circle; the transparent default paints nothing visible until a
        /// brush is set.
        /// </summary>
        public Brush Fill
        {
            get { return (Brush)GetValue(FillProperty); }
            set { SetValue(FillProperty, value); }
        }
        public static readonly DependencyProperty FillProperty =
            DependencyProperty.Register("Fill", typeof(Brush), typeof(RippleEffectOption), new PropertyMetadata(Brushes.Transparent));
        /// <summary>
        /// Checked on every press; when false, a press still makes the adorner visible but neither
        /// moves the press point nor starts the animation.
        /// </summary>
        public bool Enable
        {
            get { return (bool)GetValue(EnableProperty); }
            set { SetValue(EnableProperty, value); }
        }
        public static readonly DependencyProperty EnableProperty =
            DependencyProperty.Register("Enable", typeof(bool), typeof(RippleEffectOption), new PropertyMetadata(true));


        /// <summary>
        /// Corner radii of the clip shape; the all-zero default gives a plain rectangle because
        /// every arc collapses to a point.
        /// </summary>
        public CornerRadius Radius
        {
            get { return (CornerRadius)GetValue(RadiusProperty); }
            set { SetValue(RadiusProperty, value); }
        }
        public static readonly DependencyProperty RadiusProperty =
            DependencyProperty.Register("Radius", typeof(CornerRadius), typeof(RippleEffectOption), new PropertyMetadata(new CornerRadius()));

        /// <summary>
        /// Milliseconds, read only once in the adorner constructor, so later changes do not reach
        /// the animations; the default 800 grows the radius over 400 ms and fades the opacity over
        /// 800 ms.
        /// </summary>
        public int Duration
        {
            get { return (int)GetValue(DurationProperty); }
            set { SetValue(DurationProperty, value); }
        }
        public static readonly DependencyProperty DurationProperty =
            DependencyProperty.Register("Duration", typeof(int), typeof(RippleEffectOption), new PropertyMetadata(800));

        /// <summary>
        /// When true, lifting a touch or mouse button hides the adorner at once instead of letting
        /// the fade run to its end.
        /// </summary>
        public bool HideWhenMouseUp
        {
            get { return (bool)GetValue(HideWhenMouseUpProperty); }
            set { SetValue(HideWhenMouseUpProperty, value); }
        }
        public static readonly DependencyProperty HideWhenMouseUpProperty =
            DependencyProperty.Register("HideWhenMouseUp", typeof(bool), typeof(RippleEffectOption), new PropertyMetadata(false));

    }
    public class RippleEffect
    {
        /// <summary>
        /// Add RippleEffectOption DependencyProperty
        /// </summary>
        public static readonly DependencyProperty RippleEffectOptionProperty =
            DependencyProperty.RegisterAttached("RippleEffectOption", typeof(RippleEffectOption), typeof(RippleEffect),
                new PropertyMetadata(null, (s, e) =>
                {
                }));
        public static RippleEffectOption GetRippleEffectOption(DependencyObject obj)
        {
            return (RippleEffectOption)obj.GetValue(RippleEffectOptionProperty);
        }
        public static void SetRippleEffectOption(DependencyObject obj, RippleEffectOption value)
        {
            obj.SetValue(RippleEffectOptionProperty, value);
        }
        /// <summary>
        /// Unsubscribes itself before adding the adorner, so an element whose Loaded event fires
        /// again does not get a second adorner. When the element has no adorner layer above it,
        /// nothing is added.
        /// </summary>
        private static void Element_Loaded(object sender, RoutedEventArgs e)
        {
            Log.Instance.Info($"RippleEffect Element_Loaded {sender}");
            if (sender is FrameworkElement element)
            {
                RippleEffectOption option = GetRippleEffectOption(element);
                element.Loaded -= Element_Loaded;
                var layer = AdornerLayer.GetAdornerLayer(element);
                Log.Instance.Info($"RippleEffect Element_Loaded GetAdornerLayer layer:{layer} GetRippleEffectOption:{option}");
                if (layer != null)
                {
                    layer.Add(new RippleEffectAdorner(element, option));
                }
            }
        }
        /// <summary>
        /// Overlay drawn above the adorned element in that element's coordinate space, so press
        /// positions taken relative to the element can be used directly as circle centers.
        /// </summary>
        private class RippleEffectAdorner : Adorner
        {
            private RippleEffectOption _rippleEffectOption;
            /// <summary>
            /// AffectsRender makes every animated change of the radius invalidate rendering, so
            /// OnRender redraws the circle on each animation tick.
            /// </summary>
            private static readonly DependencyProperty RippleRadiusProperty = DependencyProperty.Register(
              "RippleRadius",
              typeof(double),
              typeof(RippleEffectAdorner),
              new FrameworkPropertyMetadata(
                0.0,
                FrameworkPropertyMetadataOptions.AffectsRender));
            private double RippleRadius
            {
                get { return (double)GetValue(RippleRadiusProperty); }
                set { SetValue(RippleRadiusProperty, value); }
            }

            /// <summary>
            /// Null until the first enabled press; OnRender draws no circle while it is null.
            /// </summary>
            private Point? _mouseDownPoint;

            /// <summary>
            /// One storyboard reused by every press; calling Begin again restarts both animations
            /// from their From values.
            /// </summary>
            private readonly Storyboard _storyboard = new Storyboard();

            ~RippleEffectAdorner()
            {
            }

            public RippleEffectAdorner(
              UIElement adornedElement,
              RippleEffectOption rippleEffectOption) : base(adornedElement)
            {
                Log.Instance.Info($"RippleEffect {adornedElement} inited");
                this._rippleEffectOption = rippleEffectOption;
                this._rippleEffectOption.DataContext = adornedElement;
                // Hit testing is off so the overlay never takes the presses that drive it away
                // from the element underneath.
                this.IsHitTestVisible = false;
                

                Storyboard.SetTarget(this._storyboard, this);
                // The radius animation gets no To here; each press sets it from the element's
                // current size, so a resized element still gets a full ripple.
                var radiusAnimation = new DoubleAnimation() { From = 0d, Duration = new Duration(TimeSpan.FromMilliseconds(_rippleEffectOption.Duration / 2d)) };
                var opacityAnimation = new DoubleAnimation() { From = 1d, To = 0d, Duration = new Duration(TimeSpan.FromMilliseconds(_rippleEffectOption.Duration)) };
                this._storyboard.Children.Add(radiusAnimation);
                this._storyboard.Children.Add(opacityAnimation);

                // Both animations target this adorner: the radius one drives RippleRadius, the
                // opacity one fades the whole overlay including the circle.
                Storyboard.SetTargetProperty(radiusAnimation, new PropertyPath(RippleRadiusProperty));
                Storyboard.SetTargetProperty(opacityAnimation, new PropertyPath(UIElement.OpacityProperty));
                // Shared by all four input handlers: true from touch down until touch or mouse up,
                // and while true the mouse-down handler does nothing.
                bool isDown = false;
               
                this.AdornedElement.PreviewTouchDown += (s, e) =>
                {
                    this.Visibility = Visibility.Visible;
                    isDown = true;
                    if (_rippleEffectOption.Enable )
                    {
                        if (s is IInputElement element)
                        {
                            _mouseDownPoint = e.GetTouchPoint(element).Position;
                            if(this._storyboard.Children[0] is DoubleAnimation doubleAnimation)
                            {
                                // The target radius is the element's diagonal, e.g. 300 by 400
                                // gives 500. No point inside the element is farther than that from
                                // any corner, so the circle always ends up covering the whole
                                // clipped area.
                                doubleAnimation.To = Math.Sqrt(Math.Pow(adornedElement.RenderSize.Width, 2) + Math.Pow(adornedElement.RenderSize.Height, 2));
                            }
                            this._storyboard.Begin(this);
                        }
                        
                    }
                };
                // Clears the touch flag so later mouse presses are handled again.
                this.AdornedElement.PreviewTouchUp += (s, e) =>
                {
                    isDown = false;
                    if (_rippleEffectOption.HideWhenMouseUp)
                    {
                        this.Visibility = Visibility.Hidden;
                    }
                };
                // Same steps as the touch handler, but returns early while a touch is down so the
                // same press does not restart the animation.
                this.AdornedElement.PreviewMouseDown += (s, e) =>
                {
                    if (isDown)
                    {
                        return;
                    }
                    this.Visibility = Visibility.Visible;
                    if (_rippleEffectOption.Enable)
                    {
                        if (s is IInputElement element)
                        {
                            // Position relative to the sender, which is the adorned element, so it
                            // lines up with the adorner's drawing coordinates.
                            _mouseDownPoint = e.GetPosition(element);
                            if (this._storyboard.Children[0] is DoubleAnimation doubleAnimation)
                            {
                                doubleAnimation.To = Math.Sqrt(Math.Pow(adornedElement.RenderSize.Width , 2)+ Math.Pow(adornedElement.RenderSize.Height , 2));
                            }
                            this._storyboard.Begin(this);
                        }

                    }
                };
                this.AdornedElement.PreviewMouseUp += (s, e) =>
                {
                    isDown = false;
                    if (_rippleEffectOption.HideWhenMouseUp)
                    {
                        this.Visibility = Visibility.Hidden;
                    }
                };
                // Mirrors the element's visibility; note that becoming visible also shows the
                // adorner, even if an earlier mouse up had hidden it.
                this.AdornedElement.IsVisibleChanged += (s, e) => 
                {
                    if (e.NewValue is bool flag && flag == false)
                        this.Visibility = Visibility.Hidden;
                    else
                        this.Visibility = Visibility.Visible;
                };
            }

            /// <summary>
            /// Builds the clip shape afresh on each render from the element's current size and the
            /// option's radii, then paints the circle inside it.
            /// </summary>
            protected override void OnRender(DrawingContext drawingContext)
            {
                var geometry = new StreamGeometry();
               
                using (var geometryContext = geometry.Open())
                {
                    var rect = new Rect(0, 0, AdornedElement.RenderSize.Width, AdornedElement.RenderSize.Height);

                    // The figure starts on the left edge just below the top-left corner and runs
                    // clockwise, with a quarter arc at each corner and straight lines between
                    // them. For example, radius 10 on a 100 by 50 element starts at (0,10) and
                    // arcs to (10,0).
                    geometryContext.BeginFigure(rect.TopLeft + new Vector(0, _rippleEffectOption.Radius.TopLeft), true, true);
                    geometryContext.ArcTo(new Point(rect.TopLeft.X + _rippleEffectOption.Radius.TopLeft, rect.TopLeft.Y), new Size(_rippleEffectOption.Radius.TopLeft, _rippleEffectOption.Radius.TopLeft), 90, false, SweepDirection.Clockwise, false, true);
                    geometryContext.LineTo(rect.TopRight - new Vector(_rippleEffectOption.Radius.TopRight, 0), false, true);
                    geometryContext.ArcTo(new Point(rect.TopRight.X, rect.TopRight.Y + _rippleEffectOption.Radius.TopRight), new Size(_rippleEffectOption.Radius.TopRight, _rippleEffectOption.Radius.TopRight), 90, false, SweepDirection.Clockwise, false, true);
                    geometryContext.LineTo(rect.BottomRight - new Vector(0, _rippleEffectOption.Radius.BottomRight), false, true);
                    geometryContext.ArcTo(new Point(rect.BottomRight.X - _rippleEffectOption.Radius.BottomRight, rect.BottomRight.Y), new Size(_rippleEffectOption.Radius.BottomRight, _rippleEffectOption.Radius.BottomRight), 90, false, SweepDirection.Clockwise, false, true);
                    geometryContext.LineTo(rect.BottomLeft + new Vector(_rippleEffectOption.Radius.BottomLeft, 0), false, true);
                    geometryContext.ArcTo(new Point(rect.BottomLeft.X, rect.BottomLeft.Y - _rippleEffectOption.Radius.BottomLeft), new Size(_rippleEffectOption.Radius.BottomLeft, _rippleEffectOption.Radius.BottomLeft), 90, false, SweepDirection.Clockwise, false, true);

                    geometryContext.Close();
                }

                // Everything drawn before the matching Pop is clipped to the rounded rectangle, so
                // the circle never spills past the element's corners.
                drawingContext.PushClip(geometry);
                if (this._mouseDownPoint is Point mouseDownPoint)
                {
                    drawingContext.DrawEllipse(_rippleEffectOption.Fill, null, mouseDownPoint, this.RippleRadius, this.RippleRadius);
                }
                base.OnRender(drawingContext);
                drawingContext.Pop();
            }
        }
    }
}
