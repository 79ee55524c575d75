/*
 * Builds the flat, paged list that the moderator-assignment view binds to, from the sectioned rows
 * of a meeting view model. UpdateSourceParticipants keeps one entry per Pid across updates and
 * marks entries missing from the current rows as not alive. GetWorkParticipants and
 * GetGuestParticipants then take the live coworkers and live guests in row order, and
 * FixParticipants pads the combined list with placeholder entries to whole pages of
 * MaxParticipantsOnePage. Update runs this, raises a Reset change so bound views re-read the list,
 * and then reapplies the checked participants, whose selection the rebuild clears. The three
 * string builders keep a text snapshot of the last pass for PrintSnapshootLog.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Text;

using RoomsHost.Utils.Logger;

using DranoNex;

namespace RoomsHost.Views.Toolbar.AssignModerator
{
    public class AssignModeratorNormalParticipantCollection : IEnumerable<AssignModeratorParticipant>, IEnumerable, INotifyCollectionChanged
    {
        private DranoNex.ViewModels.TsMeetingAssignModeratorViewModel _tsMeetingAssignModeratorViewModel;

        /// <summary>
        /// Log prefix with the type name and this instance's hash code, so log lines from different
        /// collections can be told apart.
        /// </summary>
        public string KeyWord => $"[{GetType().Name}],HashCode:{GetHashCode()}";

        public List<AssignModeratorParticipant> Participants => _participants;

        public int GuestsCount { get; private set; }

        public int WorkersCount { get; private set; }

        public bool IsSearchModel { get; private set; }

        public event NotifyCollectionChangedEventHandler? CollectionChanged;

        /// <summary>
        /// Every entry created since construction or the last Dispose, at most one per Pid; entries
        /// that drop out of the rows stay here with Alive false rather than being removed.
        /// </summary>
        private List<AssignModeratorParticipant> _sourceParticipants = new List<AssignModeratorParticipant>();

        /// <summary>
        /// What the enumerator returns: live coworkers, then live guests, with placeholder entries
        /// of type None added for page alignment.
        /// </summary>
        private List<AssignModeratorParticipant> _participants = new List<AssignModeratorParticipant>();

        /// <summary>
        /// Page size used by both padding steps; with 8, the coworker block is padded to a multiple
        /// of 4 and the whole list to a multiple of 8.
        /// </summary>
        public int MaxParticipantsOnePage { get; } = 8;

        private StringBuilder _sourceStringBuilder = new StringBuilder();

        private StringBuilder _uiStringBuilder = new StringBuilder();

        private StringBuilder _checkedStringBuilder = new StringBuilder();

        public AssignModeratorNormalParticipantCollection(DranoNex.ViewModels.TsMeetingAssignModeratorViewModel assignModeratorViewModel)
        {
            _tsMeetingAssignModeratorViewModel = assignModeratorViewModel;
        }

        public void NotifyChanged()
        {
            CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        public IEnumerator<AssignModeratorParticipant> GetEnumerator()
        {
            return _participants.GetEnumerator();
        }

        /// <summary>
        /// Refreshes the list from the view model and reapplies checkedParticipants; isSearchMode
        /// is only stored in IsSearchModel.
        /// </summary>
        public void Update(bool isSearchMode, List<IParticipantViewModel> checkedParticipants)
        {
            Log.Instance.Info(KeyWord + ",Start");
            var stopwatch = new System.Diagnostics.Stopwatch();
            stopwatch.Start();
            {
                IsSearchModel = isSearchMode;
                UpdateUiParticipants();
                NotifyChanged();
                // This must come after UpdateUiParticipants, which deselects every source entry
                // while it resets row indexes; otherwise the checked state would be lost.
                UpdateCheckedList(checkedParticipants);
            }
            stopwatch.Stop();
            Log.Instance.Info($"{KeyWord},ParticipantCollectionUpdate,Cost={stopwatch.ElapsedMilliseconds}ms,isSearchMode={isSearchMode},Participants={Participants.Count},Souce={_sourceParticipants.Count},AssignModeratorUpdateUiParticipants,End");
        }

        /// <summary>
        /// Reads from the source list rather than the UI list, so placeholders are never returned;
        /// entries that dropped out of the rows are normally excluded because dropping them clears
        /// Selected.
        /// </summary>
        public List<AssignModeratorParticipant> GetCheckedList()
        {
            return _sourceParticipants.Where(x => x.Selected).ToList();
        }

        /// <summary>
        /// Only sets Selected to true: a Pid that is not in the source list is skipped, and entries
        /// already selected stay selected. Each match is logged with its position in
        /// checkedParticipants.
        /// </summary>
        public void UpdateCheckedList(List<IParticipantViewModel> checkedParticipants)
        {
            _checkedStringBuilder.Clear();
            for (int i = 0; i < checkedParticipants.Count; i++)
            {
                var pid = checkedParticipants[i].getPid();
                var target = _sourceParticipants.Where(x => x.Pid.Equals(pid)).FirstOrDefault();
                if (target != null)
                {
                    target.Selected = true;
                    _checkedStringBuilder.Append($"{i}:{target.ParticipantType}-{target.Pid}-{target.Alive}-{target.DisplayName},");
                }
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }


        public void UpdateUiParticipants()
        {
            Log.Instance.Info(KeyWord + ",Start");
            var stopwatch = new System.Diagnostics.Stopwatch();
            stopwatch.Start();
            List<AssignModeratorParticipant> works;
            List<AssignModeratorParticipant> guest;
            {
                UpdateSourceParticipants();

                works = GetWorkParticipants();
                guest = GetGuestParticipants();
                // The list is cleared and refilled in place, because Participants and the
                // enumerator hand out this same list object.
                _participants.Clear();
                _participants.AddRange(works);
                _participants.AddRange(guest);

                FixParticipants();
            }
            stopwatch.Stop();
            Log.Instance.Info($"{KeyWord},ParticipantCollectionCalc,Cost={stopwatch.ElapsedMilliseconds}ms,works={works.Count},guest={guest.Count},All={works.Count + guest.Count},UiAll={_participants.Count}End");
        }

        /// <summary>
        /// Pads the list with placeholders up to the next multiple of MaxParticipantsOnePage. For
        /// example, 4 padded coworkers plus 5 guests give 9 entries; 9 % 8 = 1, so 7 placeholders
        /// are added, for 16. An empty list or an exact multiple returns at once.
        /// </summary>
        private void FixParticipants()
        {
            var mod = _participants.Count % MaxParticipantsOnePage;
            if (mod == 0)
            {
                return;
            }
            var count = MaxParticipantsOnePage - mod;
            for (var i = 0; i < count; i++)
            {
                var item = new AssignModeratorParticipant(AssignModeratorParticipantType.None);
                _participants.Add(item);
            }
            _uiStringBuilder.Clear();
            for (int i = 0; i < _participants.Count; i++)
            {
                var item = _participants[i];
                _uiStringBuilder.Append($"{i}:{item.ParticipantType}-{item.Pid}-{item.DisplayName},");
            }
        }

        /// <summary>
        /// Walks every section and row of the view model, creates entries for unseen Pids, and
        /// gives each entry found its row index within its section.
        /// </summary>
        private void UpdateSourceParticipants()
        {
            // Resetting every row index to -1 first marks all entries not alive and deselects
            // them. Only the entries found again below become alive, which is how departed
            // participants drop out without being removed.
            foreach (var item in _sourceParticipants)
            {
                item.UpdateRowIndex(-1);
            }

            _sourceStringBuilder.Clear();
            {
                var numberOfSection = _tsMeetingAssignModeratorViewModel.numberOfSection();
                for (int i = 0; i < numberOfSection; i++)
                {
                    var num = _tsMeetingAssignModeratorViewModel.numberOfRowsInSection(i);
                    var sectionType = _tsMeetingAssignModeratorViewModel.sectionType(i);
                    AssignModeratorParticipantType type = AssignModeratorParticipantType.None;
                    // Sections of any other type produce entries of type None, which stay in the
                    // source list but are left out of both the coworker and the guest lists.
                    if (sectionType == EAssignModeratorSectionType.Cowoker)
                    {
                        type = AssignModeratorParticipantType.COWORKER;
                    }
                    else if (sectionType == EAssignModeratorSectionType.Guest)
                    {
                        type = AssignModeratorParticipantType.GUEST;
                    }

                    for (int j = 0; j < num; j++)
                    {
                        var viewModel = _tsMeetingAssignModeratorViewModel.cellForRowAtIndex(i, j);
                        if (viewModel != null)
                        {
                            var pid = viewModel.getPid();
                            // Rows with no view model or with an empty Pid are skipped.
                            if (String.IsNullOrEmpty(pid) == false)
                            {
                                // A Pid seen again reuses its existing entry, which keeps the type
                                // it was first created with; if the Pid appears in several rows,
                                // the last row index wins.
                                var item = _sourceParticipants.Where(x => x.Pid.Equals(pid)).FirstOrDefault();
                                if (item == null)
                                {
                                    item = new AssignModeratorParticipant(type, viewModel);
                                    _sourceParticipants.Add(item);
                                }
                                item.UpdateRowIndex(j);
                                _sourceStringBuilder.Append($"{j}:{type}-{item.Pid}-{item.DisplayName},");
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the live coworkers ordered by row index, padded with placeholders so the block
        /// ends on a half page or a full page. WorkersCount is set to the real count, without the
        /// placeholders.
        /// </summary>
        private List<AssignModeratorParticipant> GetWorkParticipants()
        {
            var all = _sourceParticipants.Where(x => x.ParticipantType == AssignModeratorParticipantType.COWORKER && x.Alive).OrderBy(x => x.RowIndex).ToList();
            List<AssignModeratorParticipant> works = new List<AssignModeratorParticipant>();
            if (all == null || all.Count == 0)
            {
                WorkersCount = 0;
                return works;
            }
            WorkersCount = all.Count;
            foreach (var item in all)
            {
                works.Add(item);
            }

            // With a page of 8: 3 coworkers give mod 3, so 1 placeholder makes 4; 6 give mod 6, so
            // 2 make 8; 9 give mod 1, so 3 make 12; a multiple of 8 gets none.
            var mod = all.Count % MaxParticipantsOnePage;
            var dummyCount = 0;
            if (mod > 0 && mod <= MaxParticipantsOnePage / 2)
            {
                dummyCount = MaxParticipantsOnePage / 2 - mod;
            }
            else if (mod > MaxParticipantsOnePage / 2 && mod < MaxParticipantsOnePage)
            {
                dummyCount = MaxParticipantsOnePage - mod;
            }
            for (int i = 0; i < dummyCount; i++)
            {
                var item = new AssignModeratorParticipant(AssignModeratorParticipantType.None);
                works.Add(item);
            }


            return works;
        }

        /// <summary>
        /// Selects guests the same way as GetWorkParticipants but adds no padding here;
        /// FixParticipants pads the end of the guest block.
        /// </summary>
        private List<AssignModeratorParticipant> GetGuestParticipants()
        {
            var all = _sourceParticipants.Where(x => x.ParticipantType == AssignModeratorParticipantType.GUEST && x.Alive).OrderBy(x => x.RowIndex).ToList();
            List<AssignModeratorParticipant> guests = new List<AssignModeratorParticipant>();
            if (all == null || all.Count == 0)
            {
                GuestsCount = 0;
                return guests;
            }
            GuestsCount = all.Count;
            foreach (var item in all)
            {
                guests.Add(item);
            }

            return guests;
        }

        /// <summary>
        /// Disposes each source entry and empties both lists, so a later Update starts over and
        /// creates fresh entries.
        /// </summary>
        public void Dispose()
        {
            _participants.Clear();
            for (int i = 0; i < _sourceParticipants.Count; i++)
            {
                _sourceParticipants[i].Dispose();
            }
            _sourceParticipants.Clear();
        }

        /// <summary>
        /// Logs the snapshots from the last source scan, the last padding pass and the last checked
        /// pass, as comma-separated index:type-pid text.
        /// </summary>
        public void PrintSnapshootLog()
        {
            Log.Instance.Info("AssignModerator,SnapshootLog,Participants,Source," + _sourceStringBuilder.ToString());
            Log.Instance.Info("AssignModerator,SnapshootLog,Participants,UI," + _uiStringBuilder.ToString());
            Log.Instance.Info("AssignModerator,SnapshootLog,Checked,Source," + _checkedStringBuilder.ToString());
        }
    }
}
