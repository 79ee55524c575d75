/*
 * Shows a localized error message in a text block and keeps it in step with the UI language: the
 * constructor fills the text at once, and while the control is loaded a culture-change handler
 * re-reads the string from the stored key.
 */
using RoomsHost.Views.Bases;
using System.Diagnostics.Tracing;
using System.Drawing.Text;
using System.Globalization;
using System.Windows;
using RoomsHost.I18N;
using System.Windows.Controls;

namespace RoomsHost.UserControls.Toast
{
    /// <summary>
    /// 一个文字Toast
    /// 暂时没什么区别，但之后可能会有
    /// </summary>
    public partial class ErrorToast : RoomsUserControl
    {
        private I18NKeys _i18NKeys;
        public ErrorToast(I18NKeys key)
        {
            InitializeComponent();
            _i18NKeys = key;
            // The handler is attached on Loaded and removed on Unloaded, so an unloaded toast
            // stops reacting to culture changes; the constructor still sets the text once because
            // Loaded has not fired yet.
            Loaded += ErrorToast_Loaded;
            Unloaded += ErrorToast_Unloaded;
            ShowError();
        }

        private void ErrorToast_Unloaded(object sender, RoutedEventArgs e)
        {
            I18NManager.Culture.CultureChanged -= Culture_CultureChanged;
        }

        private void ErrorToast_Loaded(object sender, RoutedEventArgs e)
        {
            I18NManager.Culture.CultureChanged += Culture_CultureChanged;
        }

        private void Culture_CultureChanged(object? sender, CultureInfo e)
        {
            ShowError();
        }

        private void ShowError()
        {
            string info = _i18NKeys.GetLocalizationString();
            this.ErrorTextBlock.Text = info;
        }
    }
}
