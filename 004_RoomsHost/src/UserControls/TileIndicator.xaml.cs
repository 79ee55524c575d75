/*
 * Switches the font size of three text blocks between a value bound from
 * VideoTileViewModel.FontSize in the DataContext and whatever size they get from style or
 * inheritance, controlled by UseVideoTileFontSize. AutomationIdPrefix is a plain string property
 * defaulting to "P" that no code here reads.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace RoomsHost.UserControls
{
    /// <summary>
    /// Interaction logic for TileIndicator.xaml
    /// </summary>
    public partial class TileIndicator : UserControl
    {
        public static readonly DependencyProperty AutomationIdPrefixProperty =
            DependencyProperty.Register(nameof(AutomationIdPrefix), typeof(string), typeof(TileIndicator), new PropertyMetadata("P"));

        public string AutomationIdPrefix
        {
            get => (string)GetValue(AutomationIdPrefixProperty);
            set => SetValue(AutomationIdPrefixProperty, value);
        }

        public static readonly DependencyProperty UseVideoTileFontSizeProperty =
            DependencyProperty.Register(nameof(UseVideoTileFontSize),
                                        typeof(bool),
                                        typeof(TileIndicator),
                                        new PropertyMetadata(false, OnUseVideoTileFontSizeChanged));

        public bool UseVideoTileFontSize
        {
            get => (bool)GetValue(UseVideoTileFontSizeProperty);
            set => SetValue(UseVideoTileFontSizeProperty, value);
        }

        public TileIndicator()
        {
            InitializeComponent();
            // The default false raises no change callback, so this call applies the initial choice
            // and clears any local font size.
            UpdateTextFontSizeBindings();
        }

        private static void OnUseVideoTileFontSizeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is TileIndicator tileIndicator)
            {
                tileIndicator.UpdateTextFontSizeBindings();
            }
        }

        /// <summary>
        /// Runs on every toggle and replaces or removes the FontSize value on each of the three
        /// blocks, so repeated toggles do not stack bindings.
        /// </summary>
        private void UpdateTextFontSizeBindings()
        {
            TextBlock[] textBlocks =
            {
                WebinarSpeakerTextBlock,
                DisplayNameTextBlock,
                ConnectingTextBlock,
            };

            foreach (var textBlock in textBlocks)
            {
                if (UseVideoTileFontSize)
                {
                    // The path resolves against each TextBlock's inherited DataContext. OneWay
                    // only copies the view model value into the text block.
                    textBlock.SetBinding(TextBlock.FontSizeProperty, new Binding("VideoTileViewModel.FontSize")
                    {
                        Mode = BindingMode.OneWay,
                    });
                }
                else
                {
                    // ClearValue removes the binding set above, so the font size again comes from
                    // style or property inheritance.
                    textBlock.ClearValue(TextBlock.FontSizeProperty);
                }
            }
        }
    }
}
