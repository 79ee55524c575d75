/*
 * Hosts the share-guide page chosen by ShareGuideType. Each change of that property maps the type
 * to one of three child controls and hands it to a MutualContainerManager built over
 * shareGuideContentRoot, or clears the container for any other type. Child controls are created on
 * first use and kept, so switching back to a type shows the same instance. The manager receives
 * display info through OnBindDisplayInfo and is cleared and dropped in OnClean. The class also
 * defines an attached PagePadding property that holds a FlowDocument's PagePadding at a chosen
 * value.
 */
using RoomsHost.Common.Managers;
using RoomsHost.Common.Models;
using RoomsHost.UserControls.Base;
using RoomsHost.UserControls.Touch.ShareGuide;
using RoomsHost.Utils;
using RoomsHost.Utils.Logger;
using RoomsHost.Views.Bases;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Controls;


namespace RoomsHost.UserControls.Touch.ShareGuide
{
    public partial class TouchShareGuideContent : RoomsUserControl
    {
        /// <summary>
        /// Takes effect only on a FlowDocument; on any other object the callback returns at once.
        /// The default is a thickness of negative infinity on every side.
        /// </summary>
        public static readonly DependencyProperty PagePaddingProperty =
           DependencyProperty.RegisterAttached(
            "PagePadding",
            typeof(Thickness),
            typeof(TouchShareGuideContent),
            new UIPropertyMetadata(new Thickness(double.NegativeInfinity),
            delegate (DependencyObject o, DependencyPropertyChangedEventArgs args)
            {
                var fd = o as FlowDocument;
                if (fd is null)
                    return;

                // The listener is removed before the padding is written, so this write does not
                // reach PaddingChanged. Adding it again afterwards leaves at most one listener
                // from this callback on the document.
                var pd = DependencyPropertyDescriptor.FromProperty(FlowDocument.PagePaddingProperty, typeof(FlowDocument));
                pd.RemoveValueChanged(fd, PaddingChanged);

                // Set property
                fd.PagePadding = (Thickness)args.NewValue;

                // From here on, whenever something else changes the document's PagePadding,
                // PaddingChanged writes the attached value back.
                pd.AddValueChanged(fd, PaddingChanged);

                // Clean up event handler when FlowDocument is unloaded
                fd.Unloaded += Fd_Unloaded;
            })
           );

        public static Thickness GetPagePadding(DependencyObject obj)
        {
            return (Thickness)obj.GetValue(PagePaddingProperty);
        }
        public static void SetPagePadding(DependencyObject obj, Thickness value)
        {
            obj.SetValue(PagePaddingProperty, value);
        }

        /// <summary>
        /// Detaches both handlers when the document unloads. Setting the attached PagePadding again
        /// later runs the callback and attaches them anew.
        /// </summary>
        private static void Fd_Unloaded(object sender, RoutedEventArgs e)
        {
            if (sender is FlowDocument fd)
            {
                // Clean up the event handler when FlowDocument is unloaded
                fd.Unloaded -= Fd_Unloaded;

                var pd = DependencyPropertyDescriptor.FromProperty(FlowDocument.PagePaddingProperty, typeof(FlowDocument));
                pd.RemoveValueChanged(fd, PaddingChanged);
            }
        }

        /// <summary>
        /// Copies the attached value back onto the document's own PagePadding, undoing an outside
        /// change. A null sender is ignored.
        /// </summary>
        public static void PaddingChanged(object sender, EventArgs e)
        {
            if (sender is null)
                return;

            (sender as FlowDocument).PagePadding = GetPagePadding(sender as DependencyObject);
        }

        private MutualContainerManager? _mutualContainerManager;
        /// <summary>
        /// Page controls are created by OnPropertyChangedCallback on first use and kept for reuse.
        /// </summary>
        private TouchShareGuideContentDesktopWithMeetingId? _desktopWithMeetingId;
        private TouchShareGuideContentDesktopWithPairCode? _desktopWithPairCode;
        private TouchShareGuideContentBrowser? _browser;

        #region Dependency Property
        /// <summary>
        /// The callback runs only when the value actually changes, so setting the same type again
        /// does nothing. The default, Unknown, falls into the default branch, which clears the
        /// container.
        /// </summary>
        public static readonly DependencyProperty ShareGuideTypeProperty =
            DependencyProperty.Register(nameof(ShareGuideType), typeof(UIShareGuideType), typeof(TouchShareGuideContent), new PropertyMetadata(UIShareGuideType.Unknown, (sender, args) =>
            {
                if (sender is TouchShareGuideContent root)
                {
                    root.OnPropertyChangedCallback();
                }
            }));
        #endregion
        public TouchShareGuideContent()
        {
            InitializeComponent();
            _mutualContainerManager = new MutualContainerManager(shareGuideContentRoot);
        }

        protected override void OnBindDisplayInfo(LogTransInfo logTransInfo, string deviceId)
        {
            base.OnBindDisplayInfo(logTransInfo, deviceId);
            _mutualContainerManager?.BindDisplayInfo(logTransInfo, deviceId);
        }

        protected override void OnClean(LogTransInfo logTransInfo)
        {
            _mutualContainerManager?.ClearContent(logTransInfo, "OnClean");
            // Nulled after cleanup; a later type change then skips the manager in
            // OnPropertyChangedCallback.
            _mutualContainerManager = null;
            base.OnClean(logTransInfo);
        }

        public UIShareGuideType ShareGuideType
        {
            get => (UIShareGuideType)GetValue(ShareGuideTypeProperty);
            set => SetValue(ShareGuideTypeProperty, value);
        }

        private void OnPropertyChangedCallback()
        {
            // One LogTransInfo per change ties the start and end logs to the manager call made
            // between them.
            LogTransInfo logTransInfo = new LogTransInfo();
            base.LogInfo($"Start! type={ShareGuideType}", logTransInfo);
            switch (ShareGuideType)
            {
                // Both pair-code share kinds use the same page instance.
                case UIShareGuideType.DesktopShareWithPairCode:
                case UIShareGuideType.ContentShareWithPairCode:
                    _desktopWithPairCode ??= new();
                    _mutualContainerManager?.ShowContent(logTransInfo, _desktopWithPairCode);
                    break;
                case UIShareGuideType.DesktopShareWithMid:
                    _desktopWithMeetingId ??= new();
                    _mutualContainerManager?.ShowContent(logTransInfo, _desktopWithMeetingId);
                    break;
                case UIShareGuideType.Browser:
                    _browser ??= new();
                    _mutualContainerManager?.ShowContent(logTransInfo, _browser);
                    break;
                default:
                    _mutualContainerManager?.ClearContent(logTransInfo);
                    break;
            }
            base.LogInfo($"End! type={ShareGuideType}", logTransInfo);
        }
    }
}
