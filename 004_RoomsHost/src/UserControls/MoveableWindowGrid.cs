/*
 * Grid whose LayoutTransform is a single ScaleTransform; SetScale sets both axes to the same
 * factor, so layout measures the scaled content.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace RoomsHost.UserControls
{
    public class MoveableWindowGrid : Grid
    {
        private ScaleTransform _scaleTransform;

        public MoveableWindowGrid()
        {
            _scaleTransform = new ScaleTransform();
            LayoutTransform = _scaleTransform;
        }

        public void SetScale(double scale)
        {
            _scaleTransform.ScaleX = scale;
            _scaleTransform.ScaleY = scale;
        }
    }
}
