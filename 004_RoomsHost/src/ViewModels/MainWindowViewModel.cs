/*
 * View model for the main window; it uses the non-generic ViewModelBase and adds no members,
 * properties or commands of its own.
 */
using RoomsHost.Common.Base;
using RoomsHost.Common.Enums;
using RoomsHost.UIControllers;
using RoomsHost.Utils;
using RoomsHost.Utils.Base;
using RoomsHost.Utils.Logger;
using System.Windows;
using static System.Net.Mime.MediaTypeNames;

namespace RoomsHost.ViewModels
{
    public class MainWindowViewModel : ViewModelBase
    {
        public MainWindowViewModel()
        {

        }

    }
}
