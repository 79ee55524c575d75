/*
 * The code-behind for a selector control. It holds two bindable properties, SelectedList and Text,
 * and exposes Items, a sequence of item models that each supply their own DataTemplate. Items
 * yields two badge models built from fixed text, followed by one shared input model.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection.Metadata;
using System.Security.Cryptography.X509Certificates;
using System.Windows;
using System.Windows.Controls;

namespace RoomsHost.UserControls
{
    /// <summary>
    /// TextMultiSeletor.xaml 的交互逻辑
    /// </summary>
    public partial class TextMultiSeletor : UserControl
    {
        /// <summary>
        /// Defaults to null; no collection is created here.
        /// </summary>
        public static readonly DependencyProperty SelectedListProperty =
           DependencyProperty.Register("SelectedList",
               typeof(ObservableCollection<string>),
               typeof(TextMultiSeletor),
               new PropertyMetadata(null));

        public ObservableCollection<string> SelectedList
        {
            get => (ObservableCollection<string>)GetValue(SelectedListProperty);
            set => SetValue(SelectedListProperty, value);
        }


        public static readonly DependencyProperty TextProperty =
           DependencyProperty.Register("Text",
               typeof(string),
               typeof(TextMultiSeletor),
               new PropertyMetadata(string.Empty));
        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public event RoutedEventHandler TextChanged;

        /// <summary>
        /// One input model is created per control and reused, so every enumeration of Items ends
        /// with this same instance.
        /// </summary>
        private TextMultiSeletorItemInput _textMultiSeletorItemInput = new TextMultiSeletorItemInput();

        /// <summary>
        /// This is an iterator, so each enumeration builds new badges, three elements in all with
        /// the input item last. Badge identities therefore differ between enumerations.
        /// </summary>
        public IEnumerable<TextMultiSeletorItemAbstract> Items
        {
            get
            {
                for (int i = 0; i < 2; i++)
                    yield return new TextMultiSeletorItemBadge($"Test Data {i}");

                yield return _textMultiSeletorItemInput;

            }

        }

        public TextMultiSeletor()
        {
            InitializeComponent();
        }
    }
}
