/*
 * Hosts the touch share guide, with a Telrario tab and a Browser tab, and drives it through two
 * view models: one that holds the guide state and one that switches share tabs and cancels
 * sharing. OnInitialize creates both, OnClean disposes them, and every call between those points
 * goes through null-conditional access. Callers show the guide with ShowShareGuide, which first
 * selects the tab. The PagePadding attached property pins a FlowDocument's padding to a chosen
 * value. While the guide is visible, toolbar debounce is turned off.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using DranoNex.ViewModels;
using RoomsHost.Common.Models;
using RoomsHost.Event;
using RoomsHost.Utils.Logger;
using RoomsHost.ViewModels.Meeting;
using RoomsHost.Views.Bases;
using RoomsHost.Views.Toolbar;
using System.Windows.Controls;
using RoomsHost.Utils;
using RoomsHost.Tracking;

namespace RoomsHost.UserControls.Touch.ShareGuide
{
    /// <summary>
    /// TouchShareGuideControl.xaml 的交互逻辑
    /// </summary>
    public partial class TouchShareGuideControl : RoomsUserControl
    {
        public ShareGuideViewModel ViewModel { get; private set; }

        /// <summary>
        /// Bound in the constructor to OnExecuteCommand, so tab buttons inside this control raise
        /// it with their CommandParameter.
        /// </summary>
        public static readonly RoutedCommand ExecuteCommand = new("TouchShareGuideCommand", typeof(TouchShareGuideControl));

        /// <summary>
        /// The NegativeInfinity default only matters before the property is set, because the change
        /// callback fires only on a real change.
        /// </summary>
        public static readonly DependencyProperty PagePaddingProperty = DependencyProperty.RegisterAttached(
            "PagePadding", typeof(Thickness), typeof(TouchShareGuideControl), new UIPropertyMetadata(new Thickness(double.NegativeInfinity),
                (o, args) =>
                {
                    if (o is not FlowDocument fd)
                    {
                        return;
                    }
                    var dp = DependencyPropertyDescriptor.FromProperty(FlowDocument.PagePaddingProperty, typeof(FlowDocument));
                    // The handler is removed before the padding is assigned so this assignment
                    // doesn't call PaddingChanged. It is added again afterwards, and removing
                    // first also keeps repeated changes from stacking subscriptions.
                    dp.RemoveValueChanged(fd, PaddingChanged);
                    fd.PagePadding = (Thickness)args.NewValue;
                    dp.AddValueChanged(fd, PaddingChanged);
                    // Unloading detaches the value-changed handler again, which stops the
                    // descriptor from keeping the document alive.
                    fd.Unloaded += Fd_Unloaded;
                }));

        public static Thickness GetPagePadding(DependencyObject obj)
        {
            return (Thickness)obj.GetValue(PagePaddingProperty);
        }

        public static void SetPagePadding(DependencyObject obj, Thickness value)
        {
            obj.SetValue(PagePaddingProperty, value);
        }

        private static void Fd_Unloaded(object sender, RoutedEventArgs e)
        {
            if(sender is FlowDocument fd)
            {
                fd.Unloaded -= Fd_Unloaded;
                var dp = DependencyPropertyDescriptor.FromProperty(FlowDocument.PagePaddingProperty, typeof(FlowDocument));
                dp.RemoveValueChanged(fd, PaddingChanged);
            }
        }

        /// <summary>
        /// Whenever anything else changes FlowDocument.PagePadding, this puts the attached value
        /// back. Setting an equal value raises no new change, so it does not loop.
        /// </summary>
        public static void PaddingChanged(object sender, System.EventArgs e)
        {
            if (sender is null)
            {
                return;
            }

            (sender as FlowDocument).PagePadding = GetPagePadding(sender as FlowDocument);
        }

        public TouchShareGuideControl()
        {
            InitializeComponent();

            CommandBindings.Add(new CommandBinding(ExecuteCommand, OnExecuteCommand));
            // Removed again in OnClean.
            IsVisibleChanged += TouchShareGuidePanel_IsVisibleChanged;
        }

        protected override void OnInitialize(LogTransInfo logTransInfo)
        {
            base.OnInitialize(logTransInfo);

            // Both view models live from here until OnClean. Before this runs, the tab commands
            // and cancel have no share model to act on.
            _shareControlViewModel = new();
            _shareControlViewModel.Init();

            ViewModel = new ShareGuideViewModel();
            ViewModel.Init(logTransInfo);
            DataContext = ViewModel;
        }

        protected override void OnViewFirstLoaded(LogTransInfo logTransInfo)
        {
            base.OnViewFirstLoaded(logTransInfo);
            // This puts back the ViewModel built in OnInitialize, so it depends on OnInitialize
            // having run first.
            DataContext = ViewModel;
        }

        protected override void OnClean(LogTransInfo logTransInfo)
        {
            // Cleanup runs roughly in reverse of setup, and base.OnClean runs last, after this
            // control's state is released.
            IsVisibleChanged -= TouchShareGuidePanel_IsVisibleChanged;

            _shareControlViewModel?.Clean();
            _shareControlViewModel?.Dispose();
            _shareControlViewModel = null;

            ViewModel?.Clean(logTransInfo);
            ViewModel = null;
            DataContext = null;

            base.OnClean(logTransInfo);
        }

        private void TouchShareGuidePanel_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue is bool visible)
            {
                if (visible)
                {
                    // Both calls pass the same key, so the enable when the guide hides matches the
                    // disable when it shows.
                    RoomsToolbar.Instance?.DisableDebounce("TouchShareGuidePanel_IsVisibleChanged");
                }
                else
                {
                    RoomsToolbar.Instance?.EnableDebounce("TouchShareGuidePanel_IsVisibleChanged");
                }
            }
        }

        private void touchShareGuidePanel_CancelButtonClicked(object sender, System.EventArgs e)
        {
            // A single LogTransInfo is shared by every step, so the log lines for this cancel can
            // be linked together.
            var logInfo = new LogTransInfo();
            LogInfo("[TouchShareGuide] Cancel button", logInfo);

            // The guide is hidden first, then the share is cancelled, and the event goes out last,
            // so subscribers see an already hidden guide.
            HideShareGuide(logInfo);
            LogInfo("[TouchShareGuide] Cancel button - step 1", logInfo);

            _shareControlViewModel?.cancelShare();
            LogInfo("[TouchShareGuide] Cancel button - step 2", logInfo);

            RoomsEventManager.Publish(RoomsEventType.ShareGuideCancelClicked);
            LogInfo("[TouchShareGuide] Cancel button - step 3", logInfo);
        }

        public void ShowShareGuide(ShareGuideEventArgs args)
        {
            var logInfo = new LogTransInfo();
            LogInfo($"[TouchShareGuide] UpdateShareGuideViewModel, args:{args}", logInfo);

            // The tab is selected before the view model updates. UpdateTab reads
            // args.ShareGuideType, so args must not be null.
            UpdateTab(args);

            ViewModel?.ShowShareGuide(args, logInfo);

            LogInfo($"[TouchShareGuide] End!", logInfo);
        }

        public void HideShareGuide(LogTransInfo logTransInfo)
        {
            ViewModel?.HideShareGuide(logTransInfo);
        }

        private void UpdateTab(ShareGuideEventArgs args)
        {
            // ExternalDevice selects the same tab as Telrario. Any other guide type leaves both
            // radio buttons unchanged.
            if (args.ShareGuideType == UIShareGuideType.Browser)
            {
                radioBtnBrowser.IsChecked = true;
                radioBtnTelrario.IsChecked = false;
            }
            else if (args.ShareGuideType == UIShareGuideType.Telrario ||
                     args.ShareGuideType == UIShareGuideType.ExternalDevice)
            {
                radioBtnBrowser.IsChecked = false;
                radioBtnTelrario.IsChecked = true;
            }
            
        }
        
        /// <summary>
        /// Null before OnInitialize and after OnClean. Callers use ?., so in those states they do
        /// nothing.
        /// </summary>
        private DranoNex.ViewModels.TsShareScreenPageControlViewModel? _shareControlViewModel = null;

        #region Events

        private void OnExecuteCommand(object sender, ExecutedRoutedEventArgs e)
        {
            // The parameter is the XAML CommandParameter, either "Telrario" or "Browser". Null or
            // unknown values are logged and then ignored.
            string shortcut = e.Parameter?.ToString();
            LogInfo($"[TouchShareGuide] Tab changed: {shortcut}");
            switch (shortcut)
            {
                case "Telrario":
                    // The tracking call below runs even when the share view model is null.
                    _shareControlViewModel?.setShareScreenTabPage(DranoNex.EShareScreenTabPage.Telrario);
                    DataTracking.Toolbar.ShareUsingApp();
                    break;
                case "Browser":
                    _shareControlViewModel?.setShareScreenTabPage(DranoNex.EShareScreenTabPage.Browser);
                    DataTracking.Toolbar.ShareUsingBrowser();
                    break;
                default:
                    break;
            }
        }
        #endregion
    }
}
