/*
 * A Border subclass that adds no members of its own.
 */
using System.Windows.Controls;

namespace RoomsHost.UserControls
{
    public class CcTextBlockBorder : Border
    {
    }
}
