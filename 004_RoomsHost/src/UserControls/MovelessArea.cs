/*
 * An empty Decorator marker; MovelessHelper reports presses that land inside one.
 */
using System.Windows;
using System.Windows.Controls;

namespace RoomsHost.UserControls
{
    public class MovelessArea : Decorator
    {
        public MovelessArea() : base()
        {
        }
    }
}
