/*
 * Keeps a horizontally scrolling list of selected participants in step with its
 * AssignModeratorViewModel. When the data context changes, it subscribes to the view model's
 * SelectedParticipants collection. On every change to that collection it scrolls to the right end
 * and raises an event telling whether any participant is still selected. On load it finds the
 * scroll viewer and two mask grids in the list's template and shows or hides the masks from the
 * scroll position. Touching the scroll area hides the on-screen keyboard if it is showing.
 */
using RoomsHost.Utils.VirtualKeyboard;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace RoomsHost.Views.Toolbar.AssignModerator
{
    /// <summary>
    /// AssignModeratorParticipantSelectedList.xaml 的交互逻辑
    /// </summary>
    public partial class AssignModeratorParticipantSelectedList : UserControl
    {
        ScrollViewer scrollViewer;
        Grid leftMask;
        Grid rightMask;
        AssignModeratorViewModel viewModel;

        public event EventHandler<bool> AssignModeratorParticipantSelectedListHasValue;

        public AssignModeratorParticipantSelectedList()
        {
            InitializeComponent();
        }

        private void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue is null)
            {
                // When the context is cleared, detach from the old collection so that the old view
                // model no longer calls into this control.
                if (e.OldValue is AssignModeratorViewModel oldValue)
                {
                    oldValue.SelectedParticipants.CollectionChanged -= SelectedParticipants_CollectionChanged;
                    viewModel = null;
                }
            }
            else
            {
                if (e.NewValue is AssignModeratorViewModel v)
                {
                    viewModel = v;
                    v.SelectedParticipants.CollectionChanged += SelectedParticipants_CollectionChanged;
                }
            }
        }



        private void SelectedParticipants_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // The part is looked up again here instead of using the cached field; the pattern
            // match skips scrolling if the template has no part with this name.
            if (list.Template.FindName("scrollViewer", list) is ScrollViewer sv)//每次有变化时都 Scroll to Right End
            {
                sv.ScrollToRightEnd();
            }

            if (viewModel is not null)
            {
                // Example: removing the last selected participant leaves Count at 0, so listeners
                // receive false.
                AssignModeratorParticipantSelectedListHasValue?.Invoke(this, viewModel.SelectedParticipants.Count > 0);
            }
        }

        private void scrollViewer_TouchDown(object sender, TouchEventArgs e)
        {
            if (VirtualKeyboardHelper.IsVirtualKeyboardShow)
                VirtualKeyboardHelper.HideVirtualKeyboard("AssignModeratorParticipantSelectedList.TouchDown", nameof(scrollViewer_TouchDown));
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The template must define all three named parts, because the scroll handler uses the
            // masks without null checks.
            scrollViewer = list.Template.FindName("scrollViewer", list) as ScrollViewer;
            leftMask = list.Template.FindName("leftMask", list) as Grid;
            rightMask = list.Template.FindName("rightMask", list) as Grid;
            scrollViewer.ScrollChanged -= ScrollViewer_ScrollChanged; //避免重复添加
            scrollViewer.ScrollChanged += ScrollViewer_ScrollChanged;
        }
        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // Unloaded can run without a successful Loaded, so the field may still be null.
            if (scrollViewer is not null)
                scrollViewer.ScrollChanged -= ScrollViewer_ScrollChanged;
        }

        private void ScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // An offset of 0 means the view is at the left edge, with nothing hidden on that side.
            if (e.HorizontalOffset > 0) // 左渐变遮罩
            {
                leftMask.Visibility = Visibility.Visible;
            }
            else
            {
                leftMask.Visibility = Visibility.Collapsed;
            }


            // Example: offset 200, viewport 300 and extent 500 give 500 >= 500, so the right edge
            // is reached and the mask hides. At offset 100 the sum is 400, so the mask shows.
            if (e.HorizontalOffset + e.ViewportWidth >= e.ExtentWidth) // 右渐变遮罩
            {
                rightMask.Visibility = Visibility.Collapsed;
            }
            else
            {

                rightMask.Visibility = Visibility.Visible;
            }
        }
    }
}
