/*
 * Code-behind for the paged participant list in the moderator-assignment view, connecting an
 * AssignModeratorViewModel to the template's ParticipantPageScrollViewer and to the page selector.
 * The view model is passed to the scroll viewer both on Loaded and on DataContextChanged, because
 * the scroll viewer can only be found once the template has loaded. Selecting a page scrolls to
 * it, and the selector is hidden whenever the view model reports at most one page.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;

using RoomsHost.Common;
using RoomsHost.Utils;

using DranoNex;

namespace RoomsHost.Views.Toolbar.AssignModerator
{
    public partial class AssignModeratorParticipantListview : UserControl
    {
        /// <summary>
        /// Null until UserControl_Loaded finds it in the list's template, hence the
        /// null-conditional calls.
        /// </summary>
        UserControls.ParticipantPageScrollViewer scrollViewer;

        public AssignModeratorParticipantListview()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            scrollViewer = participantsList.Template.FindName("scrollViewer", participantsList) as UserControls.ParticipantPageScrollViewer;
            if (this.DataContext is AssignModeratorViewModel viewModel)
            {
                scrollViewer?.SetParticipantPageSource(viewModel);
            }
        }
        private void pageList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var sv = this.scrollViewer;
            var viewModel = this.DataContext as AssignModeratorViewModel;
            if (sv != null && viewModel != null)
            {
                // With no page selected, SelectedIndex is -1, so the view scrolls to page 0.
                int index = this.pageList.SelectedIndex >= 0 ? this.pageList.SelectedIndex : 0;
                sv?.ScrollToPage(index);
            }
        }
        private void participantsList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        private void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The PageCountChanged handler is removed only when the context becomes null; a new
            // non-null context just subscribes.
            if (e.NewValue == null)
            {
                var viewModel = e.OldValue as AssignModeratorViewModel;
                if (viewModel != null)
                {
                    viewModel.PageCountChanged -= this.PageCountChanged;
                }
            }
            else
            {
                var viewModel = e.NewValue as AssignModeratorViewModel;
                if (viewModel != null)
                {
                    viewModel.PageCountChanged += this.PageCountChanged;
                    this.scrollViewer?.SetParticipantPageSource(viewModel);
                }
            }
        }

        private void PageCountChanged(object sender, int count)
        {
            if (count <= 1)
            {
                this.pageList.Visibility = Visibility.Collapsed;
            }
            else
            {
                this.pageList.Visibility = Visibility.Visible;
            }
        }
    }
}
