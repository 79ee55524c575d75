/*
 * Defines the window the debug panel opens modally, typed to MessageBoxInfoViewModel; its
 * constructor allows closing, loads the XAML and sets the window's name.
 */
using System.Windows.Controls;
using System.Windows;
using RoomsHost.Views.Bases;
using RoomsHost.ViewModels.DebugPanel;

namespace RoomsHost.Views.DebugPanel
{
    /// <summary>
    /// MessageBoxInfoWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MessageBoxInfoWindow : RoomsWindowLifecycle<MessageBoxInfoViewModel>
    {
        public MessageBoxInfoWindow()
        {
            this.AllowClose = true;
            InitializeComponent();
            this.Name = "MessageBoxInfoWindow";
        }
    }
}
