/*
 * Shows the latest captions as ClosedCaptionItem controls stacked in panel inside scrollView, both
 * declared in XAML. Any change of CcSource or CcFontSize rebuilds every child from a snapshot of
 * the source, keeping only the last five, four or three entries for small, medium or large text.
 * Every layout pass repositions the avatars and moves scrollView's top margin so the captions sit
 * above a bottom margin that depends on font size. Wheel and key input on scrollView is swallowed,
 * so the user cannot scroll.
 */
using DranoNex;
using RoomsHost.Common.Extensions;
using RoomsHost.Utils;
using RoomsHost.Utils.Logger;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace RoomsHost.UserControls
{
    public partial class ClosedCaption : UserControl
    {
        /// <summary>
        /// On a size change the height is recomputed for the existing items, then all items are
        /// rebuilt at the new size and line limit.
        /// </summary>
        public static readonly DependencyProperty CcFontSizeProperty = DependencyProperty.Register
            (
                nameof(CcFontSize), typeof(ClosedCaptionsTextSize), typeof(ClosedCaption), new PropertyMetadata(ClosedCaptionsTextSize.Small,
                    (DependencyObject sender, DependencyPropertyChangedEventArgs args) =>
                    {
                        if (sender is ClosedCaption control)
                        {
                            control.RefreshHeight(true);
                            control.UpdateItems(control.CcSource?.ToList());
                        }
                    })
            );

        /// <summary>
        /// Fires only when a different collection is assigned; adding to the same
        /// ObservableCollection does not trigger a rebuild here.
        /// </summary>
        public static readonly DependencyProperty CcSourceProperty = DependencyProperty.Register
            (
                nameof(CcSource), typeof(ObservableCollection<CcDataItem>), typeof(ClosedCaption), new FrameworkPropertyMetadata(default(ObservableCollection<CcDataItem>?),
                    (DependencyObject sender, DependencyPropertyChangedEventArgs args) =>
                    {
                        if (sender is ClosedCaption control)
                        {
                            control.UpdateItems(control.CcSource?.ToList());
                        }
                    })
            );
        /// <summary>
        /// The layout only changes the automation id, for example "CC_Layout1".
        /// </summary>
        public static readonly DependencyProperty CcLayoutProperty = DependencyProperty.Register
            (
                nameof(CcLayout), typeof(ClosedCaptionsLayoutType), typeof(ClosedCaption), new PropertyMetadata(ClosedCaptionsLayoutType.Layout1,
                    (DependencyObject control, DependencyPropertyChangedEventArgs eventArgs) =>
                    {
                        if (control is ClosedCaption cc)
                        {
                            cc.UpdateAutomationId();
                        }
                    })
            );

        public ClosedCaptionsTextSize CcFontSize
        {
            get { return (ClosedCaptionsTextSize)GetValue(CcFontSizeProperty); }
            set { SetValue(CcFontSizeProperty, value); }
        }

        public ObservableCollection<CcDataItem>? CcSource
        {
            get { return (ObservableCollection<CcDataItem>)GetValue(CcSourceProperty); }
            set { SetValue(CcSourceProperty, value); }
        }

        public ClosedCaptionsLayoutType CcLayout
        {
            get { return (ClosedCaptionsLayoutType)GetValue(CcLayoutProperty); }
            set { SetValue(CcLayoutProperty, value); }
        }

        /// <summary>
        /// The maximum number of caption entries kept for each text size.
        /// </summary>
        private int _smallLineCount = 5;
        private int _mediumLineCount = 4;
        private int _largeLineCount = 3;
        /// <summary>
        /// Height of the caption area; the margins below are the space left under the text for each
        /// size.
        /// </summary>
        private const double CC_CONTAINER_HEIGHT = 308;
        private const double SMALL_MARGIN_BOTTOM = 40;
        private const double MEDIUM_MARGIN_BOTTOM = 48;
        private const double LARGE_MARGIN_BOTTOM = 56;
        private const double ITEM_SPACING = 4;
        /// <summary>
        /// Mirrors the ClosedCaptionItem children of panel; ClearAll empties both together.
        /// </summary>
        private List<ClosedCaptionItem> _ccItemControls = new();

        public ClosedCaption()
        {
            InitializeComponent();
            // Assigning the empty collection triggers the CcSource callback, which clears the
            // panel and returns.
            CcSource = new ObservableCollection<CcDataItem>();
        }

        private void UpdateItems(List<CcDataItem>? items)
        {
            ClearAll();

            if (items is null || items.Count == 0)
            {
                return;
            }

            int lineCount = GetLineCount();
            // For example, seven entries at small size keep only the last five.
            items = items.TakeLast(lineCount).ToList();

            for (int i = 0; i < items.Count; i++)
            {
                ClosedCaptionItem ccItemControl = new(scrollView, items[i], CcFontSize);
                panel.Children.Add(ccItemControl);
                _ccItemControls.Add(ccItemControl);
            }
            // Keeps the newest entry in view.
            scrollView.ScrollToBottom();
        }

        private void ClearAll()
        {
            panel.Children.Clear();
            _ccItemControls.Clear();
        }

        private void UpdateAutomationId()
        {
            AutomationProperties.SetAutomationId(this, $"CC_{CcLayout}");
        }

        /// <summary>
        /// Runs on every layout pass, so avatar positions and margin follow any size change of the
        /// items.
        /// </summary>
        private void scrollView_LayoutUpdated(object sender, EventArgs e)
        {
            foreach (ClosedCaptionItem item in _ccItemControls)
            {
                item.UpdateAvatarPosition();
            }
            RefreshHeight();
        }

        private void RefreshHeight(bool forceRefresh = false)
        {
            // Only items whose IsInPanel is true are counted; with none, the current margin is
            // left unchanged.
            int newItemCount = _ccItemControls.Where(s => s.IsInPanel).Count();
            if (newItemCount <= 0)
            {
                return;
            }

            // Uses the full line limit, not the item count, for the text height. At small size
            // with line height h and three items: 5h + 2 × 8, and the margin is 308 − 40 − (5h +
            // 16).
            double newMaxHeight = ClosedCaptionItem.GetEachLineHight(CcFontSize) * GetLineCount() + ((newItemCount - 1) * (ITEM_SPACING * 2));
            double newMargin = GetMarginTop(newMaxHeight);
            scrollView.Margin = new Thickness(0, newMargin, 0, 0);
        }

        private double GetMarginTop(double baseMaxHeight)
        {
            switch (CcFontSize)
            {
                case ClosedCaptionsTextSize.Small:
                    return CC_CONTAINER_HEIGHT - SMALL_MARGIN_BOTTOM - baseMaxHeight;
                case ClosedCaptionsTextSize.Medium:
                    return CC_CONTAINER_HEIGHT - MEDIUM_MARGIN_BOTTOM - baseMaxHeight;
                case ClosedCaptionsTextSize.Large:
                    return CC_CONTAINER_HEIGHT - LARGE_MARGIN_BOTTOM - baseMaxHeight;
            }
            // Any other size falls back to the small-size margin.
            return CC_CONTAINER_HEIGHT - SMALL_MARGIN_BOTTOM - baseMaxHeight;
        }

        private int GetLineCount()
        {
            switch (CcFontSize)
            {
                case ClosedCaptionsTextSize.Small:
                    return _smallLineCount;
                case ClosedCaptionsTextSize.Medium:
                    return _mediumLineCount;
                case ClosedCaptionsTextSize.Large:
                    return _largeLineCount;
            }
            // Any other size falls back to the small-size limit.
            return _smallLineCount;
        }

        /// <summary>
        /// All four handlers mark the input handled; the preview versions stop the ScrollViewer
        /// from scrolling on wheel or arrow keys.
        /// </summary>
        private void scrollView_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            e.Handled = true;
        }

        private void scrollView_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            e.Handled = true;
        }

        private void scrollView_KeyDown(object sender, KeyEventArgs e)
        {
            e.Handled = true;
        }

        private void scrollView_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            e.Handled = true;
        }
    }
}
