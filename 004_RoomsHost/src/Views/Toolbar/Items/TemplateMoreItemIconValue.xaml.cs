using System.Windows.Controls;

namespace RoomsHost.Views.Toolbar.Items
{
    /// <summary>
    /// <see cref="TemplateMoreItemIconValue"/>.xaml P
    /// </summary>
    public partial class TemplateMoreItemIconValue : UserControl
    {
        /// <summary>
        /// <see cref="TemplateMoreItemIconValue"/>ตแ
        /// </summary>
        public TemplateMoreItemIconValue()
        {
            // This template forwards no clicks, only the slider's moves (below).
            InitializeComponent();
        }

        /// <summary>
        /// The icon follows the slider while it moves; the volume is set when it is let go.
        /// </summary>
        private void Slider_ValueChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<double> e)
        {
            (DataContext as ItemMoreVolume)?.ValueChanging(e.NewValue);
        }

        private void Slider_PreviewMouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            (DataContext as ItemMoreVolume)?.ValueChanged(((Slider)sender).Value);
        }
    }
}
