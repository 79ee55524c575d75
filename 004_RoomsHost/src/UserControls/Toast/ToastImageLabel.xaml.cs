/*
 * Lists the image kinds for toast labels: error, success, warning and thumbs up.
 */
using System.Windows.Controls;

namespace RoomsHost.UserControls.Toast
{
    public enum ToastImageType
    {
        Error,
        Success,
        Warning,
        ThumbsUp
    }
}
