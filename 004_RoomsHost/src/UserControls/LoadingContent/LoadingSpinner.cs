using RoomsHost.I18N;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace RoomsHost.UserControls.LoadingContent
{
    /// <summary>
    /// A turning arc with a tip text below it, over an optional dim background.
    /// </summary>
    public class LoadingSpinner : UserControl
    {
        public static readonly DependencyProperty TipsProperty =
            DependencyProperty.Register(nameof(Tips), typeof(string), typeof(LoadingSpinner), new PropertyMetadata(string.Empty));

        /// <summary>
        /// The default is true, and _root starts with DimBrush to match, because the default raises
        /// no changed callback.
        /// </summary>
        public static readonly DependencyProperty BackgroundVisibleProperty =
            DependencyProperty.Register(nameof(BackgroundVisible), typeof(bool), typeof(LoadingSpinner), new PropertyMetadata(true, OnBackgroundVisibleChanged));

        /// <summary>
        /// An alpha of 0x99 is 153 / 255, about 60 % opaque black.
        /// </summary>
        private static readonly Brush DimBrush = new SolidColorBrush(Color.FromArgb(0x99, 0, 0, 0));

        private readonly Grid _root = new Grid { Background = DimBrush };

        public LoadingSpinner()
        {
            var arc = new Path
            {
                Width = 40,
                Height = 40,
                Stroke = Brushes.White,
                StrokeThickness = 4,
                StrokeStartLineCap = PenLineCap.Round,
                StrokeEndLineCap = PenLineCap.Round,
                Data = Geometry.Parse("M 20,2 A 18,18 0 1 1 2,20"),
                RenderTransformOrigin = new Point(0.5, 0.5),
                RenderTransform = new RotateTransform(),
            };
            var tips = new TextBlock { Foreground = Brushes.White, HorizontalAlignment = HorizontalAlignment.Center, Margin = new Thickness(0, 12, 0, 0) };
            // Source is this, so the tip text does not depend on the DataContext.
            tips.SetBinding(TextBlock.TextProperty, new System.Windows.Data.Binding(nameof(Tips)) { Source = this });
            var panel = new StackPanel { HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center };
            panel.Children.Add(arc);
            panel.Children.Add(tips);
            _root.Children.Add(panel);
            Content = _root;

            // One full turn per second, repeated forever.
            var spin = new DoubleAnimation(0, 360, TimeSpan.FromSeconds(1)) { RepeatBehavior = RepeatBehavior.Forever };
            // The arc turns only while the spinner is on screen.
            Loaded += (s, e) => arc.RenderTransform.BeginAnimation(RotateTransform.AngleProperty, spin);
            // Passing null removes the animation; the next Loaded starts it again from 0.
            Unloaded += (s, e) => arc.RenderTransform.BeginAnimation(RotateTransform.AngleProperty, null);
        }

        public string Tips
        {
            get => (string)GetValue(TipsProperty);
            set => SetValue(TipsProperty, value);
        }

        public bool BackgroundVisible
        {
            get => (bool)GetValue(BackgroundVisibleProperty);
            set => SetValue(BackgroundVisibleProperty, value);
        }

        /// <summary>
        /// Binds Tips to the localized key so the text follows language changes.
        /// </summary>
        public void SetTips(I18NKeys tips)
        {
            tips.BindingExpression(this, x => x.Tips);
        }

        private static void OnBackgroundVisibleChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            if (sender is LoadingSpinner spinner)
            {
                // Transparent rather than null, so the spinner area still takes input while the
                // dim is off.
                spinner._root.Background = (bool)args.NewValue ? DimBrush : Brushes.Transparent;
            }
        }
    }
}
