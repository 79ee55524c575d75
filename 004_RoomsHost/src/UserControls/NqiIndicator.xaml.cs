/*
 * Shows itself for any NqiStatus except NANQI, which is the default and hides it.
 */
using RoomsHost.Common.Enums;
using System.Windows;
using System.Windows.Controls;

namespace RoomsHost.UserControls
{
    /// <summary>
    /// Interaction logic for NqiIndicator.xaml
    /// </summary>
    public partial class NqiIndicator : UserControl
    {
        /// <summary>
        /// The callback fires only on a real change, so a control left at the default NANQI never
        /// runs it. AffectsMeasure and AffectsRender trigger a new layout pass on each change.
        /// </summary>
        public static readonly DependencyProperty StatusProperty =
            DependencyProperty.Register("Status",
                                        typeof(NqiStatus),
                                        typeof(NqiIndicator),
                                        new FrameworkPropertyMetadata(NqiStatus.NANQI,
                                            FrameworkPropertyMetadataOptions.AffectsRender |
                                            FrameworkPropertyMetadataOptions.AffectsMeasure,
                                            new PropertyChangedCallback((s, e) =>
                                            {
                                                if (s is NqiIndicator nqiIndicator
                                                && e.NewValue is NqiStatus status)
                                                {
                                                    // Hidden keeps the layout slot, so toggling the
                                                    // indicator does not move surrounding content. For
                                                    // example, NANQI gives Hidden and every other value
                                                    // gives Visible.
                                                    nqiIndicator.Visibility = (status == NqiStatus.NANQI) ? Visibility.Hidden : Visibility.Visible;
                                                }
                                            })));
        public NqiStatus Status
        {
            get { return (NqiStatus)GetValue(StatusProperty); }
            set { SetValue(StatusProperty, value); }
        }

        public NqiIndicator()
        {
            InitializeComponent();
        }
    }
}
