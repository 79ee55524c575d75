/*
 * Adapts the base moderator-assignment view model for WPF binding. Participants reads sections and
 * rows from the base on every enumeration and raises a Reset whenever the base reports a list
 * update. CheckedParticipants tracks the picks made through CheckParticipant and
 * UncheckParticipant, which also forward each id to the base. LeaveAndAssign leaves at once if
 * nothing is picked; otherwise it asks the base to assign moderators and shows a loading indicator
 * until OnAssignModerator reports back. The three base events are subscribed in the constructor
 * and released in Clean.
 */
using DranoNex;
using DranoNex.ViewModels;
using static RoomsHost.Common.Services.CommonServiceCenter;
using RoomsHost.Utils;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.Loading;
using RoomsHost.Utils.MVVM;
using RoomsHost.Utils.Threading;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using static DranoNex.ITsMeetingAssignModeratorViewModel;

namespace RoomsHost.ViewModels.Toolbar
{
    public class AssignModeratorViewModel : TsMeetingAssignModeratorViewModel
    {
        ~AssignModeratorViewModel()
        {
        }

        public AssignModeratorViewModel() : base()
        {
            // The collection keeps only a reference to this view model and copies no data, so each
            // enumeration reflects the base's current state.
            Participants = new ParticipantCollection(this);
            OnAssignModerator += AssignModeratorViewModel_OnAssignModerator;
            OnListUpdate += AssignModeratorViewModel_OnListUpdate;
            ShouldLeaveMeeting += AssignModeratorViewModel_ShouldLeaveMeeting;
        }

        private void AssignModeratorViewModel_ShouldLeaveMeeting()
        {
            leaveMeeting();
        }

        /// <summary>
        /// The loading indicator shown by LeaveAndAssign is hidden first. On success the meeting is
        /// left. On failure the user gets a Yes/No prompt, and only Yes leaves, so No keeps the
        /// user in the meeting with the selection unchanged.
        /// </summary>
        private void AssignModeratorViewModel_OnAssignModerator(bool success)
        {
            LoadingHelper.Hide();
            if (success)
            {
                leaveMeeting();
                return;
            }
            if (MessageBoxResult.Yes == MessageBox.Show("xxxx", "xxx", MessageBoxButton.YesNo))
            {
                leaveMeeting();
            }
        }

        private void AssignModeratorViewModel_OnListUpdate(List<IParticipantViewModel> participants)
        {
            // The passed list is ignored; the Reset makes bound views enumerate Participants
            // again, which re-reads the base.
            Participants?.NotifyChanged();
        }

        #region Participants
        public ParticipantCollection Participants { get; }

        #endregion

        public override void Init()
        {
            base.Init();
            loadParticipants();
        }

        public override void Clean()
        {
            base.Clean();
            // After Clean this view model no longer reacts to assignment results, list updates or
            // leave requests from the base.
            OnAssignModerator -= AssignModeratorViewModel_OnAssignModerator;
            OnListUpdate -= AssignModeratorViewModel_OnListUpdate;
            ShouldLeaveMeeting -= AssignModeratorViewModel_ShouldLeaveMeeting;
        }

        private ObservableCollection<ParticipantItem> checkedParticipants;
        /// <summary>
        /// Created on first access, so it is never null for callers.
        /// </summary>
        public ObservableCollection<ParticipantItem> CheckedParticipants => checkedParticipants ?? (checkedParticipants = new ObservableCollection<ParticipantItem>());

        public void CheckParticipant(ParticipantItem participantItem)
        {
            // Duplicates are not checked: checking the same item twice adds two entries, and a
            // single uncheck removes only one of them.
            CheckedParticipants.Add(participantItem);
            checkParticipant(participantItem.ParticipantId);
        }
        public void UncheckParticipant(ParticipantItem participantItem)
        {
            // Entries are matched by ParticipantId rather than by reference, because Participants
            // builds new ParticipantItem instances on each enumeration. Only the first match is
            // removed, and the base is told to uncheck even when no entry matched.
            for (int i = 0; i < CheckedParticipants.Count; i++)
            {
                if (CheckedParticipants[i].ParticipantId == participantItem.ParticipantId)
                {
                    CheckedParticipants.RemoveAt(i);
                    break;
                }
            }
            uncheckParticipant(participantItem.ParticipantId);
        }

        public void LeaveAndAssign()
        {
            // With no one picked, the user leaves without assigning; otherwise leaving waits for
            // the OnAssignModerator result.
            if (CheckedParticipants.Count == 0)
            {
                leaveMeeting();
                return;
            }

            assignModerators();
            LoadingHelper.Show();
        }

        /// <summary>
        /// Captures the name and id from the participant view model when it is constructed, so
        /// later changes to that participant are not reflected.
        /// </summary>
        public class ParticipantItem
        {
            public string SectionName { get; }
            public string ParticipantId { get; }

            public string ParticipantName { get; }

            public ParticipantItem(string sectionName, IParticipantViewModel participantViewModel)
            {
                SectionName = sectionName;
                ParticipantName = participantViewModel.getName();
                ParticipantId = participantViewModel.getPid();
            }
        }

        public class ParticipantCollection : IEnumerable<ParticipantItem>, System.Collections.Specialized.INotifyCollectionChanged
        {
            public event System.Collections.Specialized.NotifyCollectionChangedEventHandler? CollectionChanged;

            private AssignModeratorViewModel _assignModeratorViewModel;
            public ParticipantCollection(AssignModeratorViewModel assignModeratorViewModel)
            {
                this._assignModeratorViewModel = assignModeratorViewModel;
            }

            public IEnumerator<ParticipantItem> GetEnumerator()
            {
                // Sections are walked in order, then rows. For example, two sections with 3 and 1
                // rows yield 4 items in that order. The section label is the enum name from
                // ToString, and it is looked up again for each row.
                int sectionCount = _assignModeratorViewModel.numberOfSection();
                for (int sectionIndex = 0; sectionIndex < sectionCount; sectionIndex++)
                {
                    var rowCount = _assignModeratorViewModel.numberOfRowsInSection(sectionIndex);
                    for (int rowIndex = 0; rowIndex < rowCount; rowIndex++)
                    {
                        EAssignModeratorSectionType section = _assignModeratorViewModel.sectionType(sectionIndex);
                        IParticipantViewModel viewModel = _assignModeratorViewModel.cellForRowAtIndex(sectionIndex, rowIndex);
                        yield return new ParticipantItem(section.ToString(), viewModel);
                    }
                }
            }

            IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

            public void NotifyChanged() => CollectionChanged?.Invoke(this, new System.Collections.Specialized.NotifyCollectionChangedEventArgs(System.Collections.Specialized.NotifyCollectionChangedAction.Reset));
        }
    }
}
