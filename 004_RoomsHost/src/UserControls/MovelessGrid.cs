/*
 * An empty Grid marker; MovelessHelper reports presses that land inside one.
 */
using System.Windows.Controls;

namespace RoomsHost.UserControls
{
    public class MovelessGrid : Grid
    {
        public MovelessGrid() : base()
        {
        }
    }
}
