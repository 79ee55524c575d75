/*
 * Reflects whether the nested selected list holds any participants by setting the search text
 * box's Tag to "hasValue", or to an empty string when none are selected. The subscription is made
 * on Loaded and removed on Unloaded.
 */
using System.Windows;
using System.Windows.Controls;

namespace RoomsHost.Views.Toolbar.AssignModerator
{
    /// <summary>
    /// AssignModeratorSearch.xaml 的交互逻辑
    /// </summary>
    public partial class AssignModeratorSearch : UserControl
    {
        public AssignModeratorSearch()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Removing the handler before adding it keeps exactly one subscription if Loaded fires
            // more than once.
            selectedList.AssignModeratorParticipantSelectedListHasValue -= SelectedList_AssignModeratorParticipantSelectedListHasValue;
            selectedList.AssignModeratorParticipantSelectedListHasValue += SelectedList_AssignModeratorParticipantSelectedListHasValue;
        }
        private void SelectedList_AssignModeratorParticipantSelectedListHasValue(object sender, bool hasValue)
        {
            if (hasValue == true)
            {
                searchTextbox.Tag = "hasValue";
            }
            else
            {
                searchTextbox.Tag = string.Empty;
            }
        }
        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // Detaching here stops the list from raising events into this control after it leaves
            // the tree.
            selectedList.AssignModeratorParticipantSelectedListHasValue -= SelectedList_AssignModeratorParticipantSelectedListHasValue;
        }
    }
}
