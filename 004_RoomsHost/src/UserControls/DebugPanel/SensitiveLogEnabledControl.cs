using RoomsHost.ViewModels.DebugPanel;
using RoomsHost.Views.Bases;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace RoomsHost.UserControls.DebugPanel
{
    /// <summary>
    /// Debug panel switch for the sensitive log, bound to the debug setting view model (which asks
    /// for confirmation before turning it on).
    /// </summary>
    public class SensitiveLogEnabledControl : RoomsViewLifecycle<DebugSettingViewModel>
    {
        public SensitiveLogEnabledControl()
        {
            var checkBox = new CheckBox { Content = "Sensitive log" };
            checkBox.SetBinding(ToggleButton.IsCheckedProperty, new Binding(nameof(DebugSettingViewModel.SensitiveLogEnabled)) { Mode = BindingMode.TwoWay });
            Content = checkBox;
        }
    }
}
