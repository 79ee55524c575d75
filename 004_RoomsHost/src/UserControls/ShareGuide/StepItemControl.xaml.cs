/*
 * A single numbered step row for the share guide that only declares its number, its content and
 * whether its connecting line shows, with no logic of its own for its markup to bind beyond that.
 */
using System.Windows;
using System.Windows.Controls;

namespace RoomsHost.UserControls.ShareGuide
{
    /// <summary>
    /// Interaction logic for StepItemControl.xaml
    /// </summary>
    public partial class StepItemControl : UserControl
    {
        public int Number
        {
            get { return (int)GetValue(NumberProperty); }
            set { SetValue(NumberProperty, value); }
        }
        /// <summary>
        /// Defaults to 1, so every row reads as step 1 unless it is set.
        /// </summary>
        public static readonly DependencyProperty NumberProperty =
            DependencyProperty.Register("Number", typeof(int), typeof(StepItemControl), new PropertyMetadata(1));

        public object TextContent
        {
            get { return GetValue(TextContentProperty); }
            set { SetValue(TextContentProperty, value); }
        }
        /// <summary>
        /// Typed as object, so it can hold plain text or any other content. It has no default
        /// value, so it is null until set.
        /// </summary>
        public static readonly DependencyProperty TextContentProperty =
            DependencyProperty.Register("TextContent", typeof(object), typeof(StepItemControl));

        public Visibility ShowLine
        {
            get { return (Visibility)GetValue(ShowLineProperty); }
            set { SetValue(ShowLineProperty, value); }
        }
        /// <summary>
        /// Defaults to Visible, so each row shows its line unless it is set to Collapsed or Hidden.
        /// </summary>
        public static readonly DependencyProperty ShowLineProperty =
            DependencyProperty.Register("ShowLine", typeof(Visibility), typeof(StepItemControl), new PropertyMetadata(Visibility.Visible));


        public StepItemControl()
        {
            InitializeComponent();
        }
    }
}
