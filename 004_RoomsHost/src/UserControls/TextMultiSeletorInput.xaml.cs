/*
 * Pairs the input user control with its item model: TextMultiSeletorItemInput's Template builds a
 * DataTemplate whose visual tree is a single TextMultiSeletorInput.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

namespace RoomsHost.UserControls
{
    public class TextMultiSeletorItemInput : TextMultiSeletorItemAbstract
    {
        /// <summary>
        /// Every read of Template builds a new DataTemplate object, so two reads never return the
        /// same instance.
        /// </summary>
        public override DataTemplate Template => new DataTemplate()
        {
            VisualTree = new FrameworkElementFactory(typeof(TextMultiSeletorInput))
        };

        public TextMultiSeletorItemInput()
        {
        }
    }

    /// <summary>
    /// TextMultiSeletorInput.xaml 的交互逻辑
    /// </summary>
    public partial class TextMultiSeletorInput : UserControl
    {
        public TextMultiSeletorInput()
        {
            InitializeComponent();
        }
    }
}
