/*
 * A ComboBox that adds three dependency properties for its style or template: a popup background
 * brush, a popup title and a description for disabled items. It has no logic of its own, so each
 * value only has an effect where a template binds it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace RoomsHost.UserControls.Touch
{
    public class TouchConfigComboBox : System.Windows.Controls.ComboBox
    {
        /// <summary>
        /// The default is null, so the popup shows no brush unless one is set.
        /// </summary>
        public static readonly DependencyProperty PopupBackgroundProperty =
            DependencyProperty.Register(nameof(PopupBackground), typeof(SolidColorBrush), typeof(TouchConfigComboBox), new PropertyMetadata(null));

        public SolidColorBrush PopupBackground
        {
            get { return (SolidColorBrush)GetValue(PopupBackgroundProperty); }
            set { SetValue(PopupBackgroundProperty, value); }
        }

        /// <summary>
        /// The default is an empty string, not null.
        /// </summary>
        public static readonly DependencyProperty PopupTitleProperty =
            DependencyProperty.Register(nameof(PopupTitle), typeof(string), typeof(TouchConfigComboBox),
                new PropertyMetadata(string.Empty));

        public string PopupTitle
        {
            get { return (string)GetValue(PopupTitleProperty); }
            set { SetValue(PopupTitleProperty, value); }
        }


        /// <summary>
        /// The default is an empty string. It is only read by templates that bind it.
        /// </summary>
        public static readonly DependencyProperty DisableItemDescProperty =
            DependencyProperty.Register(nameof(DisableItemDesc), typeof(string), typeof(TouchConfigComboBox), new PropertyMetadata(string.Empty));
        public string DisableItemDesc
        {
            get { return (string)GetValue(DisableItemDescProperty); }
            set { SetValue(DisableItemDescProperty, value); }
        }

    }
}
