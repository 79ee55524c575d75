/*
 * A toggle button whose check and uncheck animations, taken by name from its control template,
 * last 100 ms or 0 ms depending on SupportAnimation. The property-changed callback passes each new
 * value to UpdateCheckChangedAnimationStatus. That method does nothing until the template
 * animations have been fetched, so OnApplyTemplate applies the value again once they exist.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace RoomsHost.UserControls.Touch
{
    public class EllipseToggleButton : System.Windows.Controls.Primitives.ToggleButton
    {
        /// <summary>
        /// 选中状态动画
        /// </summary>
        private DoubleAnimation checkedDoubleAnimation;
        /// <summary>
        /// 非选中状态动画
        /// </summary>
        private DoubleAnimation uncheckedDoubleAnimation;
        /// <summary>
        /// A zero duration makes the animation jump straight to its end value, so the state change
        /// shows at once.
        /// </summary>
        Duration disableDuration = new Duration(TimeSpan.FromMilliseconds(0));
        Duration enableDuration = new Duration(TimeSpan.FromMilliseconds(100));
        public static readonly DependencyProperty SupportAnimationProperty = DependencyProperty.Register(
            nameof(SupportAnimation),
            typeof(bool),
            typeof(EllipseToggleButton),
            new UIPropertyMetadata(new PropertyChangedCallback(UpdateSupportAnimation)));

        static EllipseToggleButton()
        {
            // Makes the default style lookup use this type's own key rather than the ToggleButton
            // style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(EllipseToggleButton),
                new FrameworkPropertyMetadata(typeof(EllipseToggleButton)));
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Either lookup yields null if the template has no element of that name or it is not a
            // DoubleAnimation; the update then stays a no-op.
            this.checkedDoubleAnimation = this.GetTemplateChild("CheckedDoubleAnimation") as DoubleAnimation;
            this.uncheckedDoubleAnimation = this.GetTemplateChild("UncheckedDoubleAnimation") as DoubleAnimation;

            // The value is applied again only if SupportAnimation was set by something other than
            // its default, such as a local value, style or binding; otherwise the template's own
            // durations are kept.
            if (DependencyPropertyHelper.GetValueSource(this, SupportAnimationProperty).BaseValueSource != BaseValueSource.Default)
            {
                this.UpdateCheckChangedAnimationStatus(this.SupportAnimation);
            }
        }
        /// <summary>
        /// Returns without change until both animations exist; a value set before the template
        /// is applied is applied in OnApplyTemplate.
        /// </summary>
        public void UpdateCheckChangedAnimationStatus(bool isEnable)
        {
            if (checkedDoubleAnimation == null || uncheckedDoubleAnimation == null) return;

            // For example, true gives 100 ms for both animations, and false gives 0 ms for both.
            var durationValue = isEnable ? enableDuration : disableDuration;

            checkedDoubleAnimation.Duration = durationValue;
            uncheckedDoubleAnimation.Duration = durationValue;
        }
        /// <summary>
        /// 支持动画
        /// </summary>
        public bool SupportAnimation
        {
            get { return (bool)GetValue(SupportAnimationProperty); }
            set { SetValue(SupportAnimationProperty, value); }
        }
        private static void UpdateSupportAnimation(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The pattern checks skip non-bool values and owners of other types.
            if (e.NewValue is bool isEnable && d is EllipseToggleButton ellipseToggleButton)
            {
                ellipseToggleButton.UpdateCheckChangedAnimationStatus(isEnable);
            }
        }
    }
}
