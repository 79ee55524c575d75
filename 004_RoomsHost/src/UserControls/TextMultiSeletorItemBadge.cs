/*
 * A badge item whose template shows a TextMultiSelectorBadge. Its constructor sets Text before any
 * PropertyChanged handler can be attached.
 */
using System.Windows;

namespace RoomsHost.UserControls
{
    public class TextMultiSeletorItemBadge : TextMultiSeletorItemAbstract
    {
        public void OnRemove()
        {
        }

        public override DataTemplate Template => new DataTemplate()
        {
            VisualTree = new FrameworkElementFactory(typeof(TextMultiSelectorBadge))
        };


        public TextMultiSeletorItemBadge(string text)
        {
            Text = text;
        }
    }
}
