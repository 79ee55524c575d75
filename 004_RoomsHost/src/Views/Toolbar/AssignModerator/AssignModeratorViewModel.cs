/*
 * Lets the user pick meeting participants to receive moderator rights, then assign them and leave,
 * or leave without assigning. Loading, searching, checking and assigning are delegated to
 * _tsMeetingAssignModeratorViewModel, which reports back through events. OnInit subscribes to
 * those events before calling Init and ReloadParticipants, so the first list arrives through
 * OnListUpdate. Each list update refreshes AssignModeratorParticipants, cuts it into pages of
 * eight, and rebuilds SelectedParticipants from the collection's checked list. Results are
 * surfaced as toast events or dialogs, and OnClean undoes every subscription before disposing the
 * shared view model.
 */
using System;
using System.Collections.Generic;
using CommunityToolkit.Mvvm.Messaging;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Threading;
using System.Diagnostics;
using RoomsHost.I18N;
using RoomsHost.UserControls;
using RoomsHost.UserControls.Dialog;
using RoomsHost.Utils;
using RoomsHost.Utils.Base;
using RoomsHost.ViewModels;
using DranoNex;
using DranoNex.ViewModels;
using RoomsHost.Event;
using static RoomsHost.Tracking.DataTracking;
using Logger = RoomsHost.Utils.Logger;

namespace RoomsHost.Views.Toolbar.AssignModerator
{
    public class AssignModeratorViewModel : ViewModelBase, IParticipantPage
    {
        /// <summary>
        /// Static, so every instance between OnInit and OnClean handles it; raised by
        /// RunAddSelectedParticipant with the participant as sender, and the handler ignores any
        /// sender that is not an AssignModeratorParticipant.
        /// </summary>
        public static event EventHandler? AddSelectedParticipant;

        public static event EventHandler? RemoveSelectedParticipant;

        public double PageWidth { get; } = 964;

        public double ActuralPageWidth { get; } = 940;

        /// <summary>
        /// Spans all pages less 24; for example, 3 pages give 964 * 3 - 24 = 2868, and 0 pages give
        /// -24.
        /// </summary>
        public double MaxContentWidth => PageWidth * PageCount - 24;

        /// <summary>
        /// Reused buffers for the snapshot log: the checked text is rebuilt on each snapshot, while
        /// the page text is rebuilt at the end of every UpdatePages.
        /// </summary>
        StringBuilder _checkedStringBuilder = new StringBuilder();
        StringBuilder _pageStringBuilder = new StringBuilder();

        /// <summary>
        /// Used only by the Pattern setter to defer the search callback.
        /// </summary>
        private readonly RateLimiter rateLimiter = new RateLimiter(DispatcherPriority.ApplicationIdle);

        private AssignModeratorNormalParticipantCollection _assignModeratorParticipants;

        public AssignModeratorNormalParticipantCollection AssignModeratorParticipants => _assignModeratorParticipants;

        /// <summary>
        /// Replaced entry by entry in SyncCheckedList after each list update, so it ends up
        /// mirroring the collection's checked list rather than only local adds and removes.
        /// </summary>
        private ObservableCollection<AssignModeratorParticipant> _selectedParticipants = new ObservableCollection<AssignModeratorParticipant>();

        public ObservableCollection<AssignModeratorParticipant> SelectedParticipants
        {
            get => _selectedParticipants;
            set => OnPropertyChanged(ref _selectedParticipants, value);
        }

        /// <summary>
        /// Raises the static event with the participant as sender and null args, reaching every
        /// subscribed instance.
        /// </summary>
        public static void RunAddSelectedParticipant(AssignModeratorParticipant add)
        {
            AddSelectedParticipant?.Invoke(add, null);
        }

        public static void RunRemoveSelectedParticipant(AssignModeratorParticipant remove)
        {
            RemoveSelectedParticipant?.Invoke(remove, null);
        }

        /// <summary>
        /// Each dialog field is set just before ShowDialog and cleared right after it returns; the
        /// Close methods act only while a field is still set.
        /// </summary>
        IMessageDialog? noInternetDialog = null;

        IMessageDialog? dialogModeratorNotAssigned = null;

        /// <summary>
        /// Raised by hand after each change to SelectedParticipants, because a count change does
        /// not notify this property by itself.
        /// </summary>
        public bool IsNoneSelected => SelectedParticipants.Count == 0;

        private List<AssignModeratorPage> _assignModeratorPages = new List<AssignModeratorPage>();

        /// <summary>
        /// Stored by RunAssignandLeaveMeeting before the assign call, then read by
        /// OnAssignModerator to choose the single or multiple success toast.
        /// </summary>
        private int checkedCount = 0;

        public List<AssignModeratorPage> AsignModeratorPages => _assignModeratorPages;

        public event EventHandler<int>? PageCountChanged;
        public event EventHandler? OnShowToastWaiting;
        public event EventHandler? OnShowToastWarningAssignModeratorNoOneEligible;
        public event EventHandler? OnShowToastWarningAssignModeratorEveryoneLeftTheMeeting;
        public event EventHandler? OnShowToastSuccessAssignModeratorOnlyOneAssigned;
        public event EventHandler? OnShowToastSuccessAssignModeratorMultipleAssigned;
        public event EventHandler? OnToastClear;

        /// <summary>
        /// Both set only inside this class: PageCount by UpdatePages, NowPageIndex by InitPage and
        /// UpdateAssignModeratorParticipants, and clamped in UpdatePages.
        /// </summary>
        public int PageCount { get; private set; } = 0;

        public int NowPageIndex { get; private set; } = 0;

        private string _participantViewTitleStyle = string.Empty;
        /// <summary>
        /// True only while UpdateAssignModeratorParticipants runs; CheckParticipant,
        /// UncheckParticipant and NavigatePage return at once while it is set, so calls arriving
        /// mid-rebuild cannot start a nested reload.
        /// </summary>
        private bool isUpdating;
        /// <summary>
        /// The search mode from the last update; a switch between search and full list sends the
        /// view back to page 0.
        /// </summary>
        private bool isSearchMode;

        public string ParticipantViewTitleStyle
        {
            get => _participantViewTitleStyle;
            set
            {
                _participantViewTitleStyle = value;
                OnPropertyChanged(nameof(ParticipantViewTitleStyle));
            }
        }

        private string _pattern = string.Empty;

        /// <summary>
        /// Setting an equal value does nothing. IsPatternEmpty is notified at once, but the search
        /// and the Pattern notification run later inside the Debounce callback.
        /// </summary>
        public string Pattern
        {
            get => _pattern;
            set
            {
                if (_pattern != value)
                {
                    _pattern = value;
                    OnPropertyChanged(nameof(IsPatternEmpty));
                    // The callback reads _pattern when it runs, not the value captured here, so it
                    // searches with whatever text is current at that moment.
                    rateLimiter.Debounce(100, () =>
                    {
                        LoadParticipantsByPattern(_pattern);
                        OnPropertyChanged(nameof(Pattern));
                    });
                }

            }
        }

        /// <summary>
        /// Reads Pattern, so it flips as soon as the setter stores the new text, before the
        /// deferred search runs.
        /// </summary>
        public bool IsPatternEmpty
        {
            get => Pattern.Length == 0;
        }

        private int _guestCount = 0;

        public int GuestsCount
        {
            get => _guestCount;
            private set => OnPropertyChanged(ref _guestCount, value, nameof(GuestsCount));
        }

        private int _workersCount = 0;

        public int WorkersCount
        {
            get => _workersCount;
            private set => OnPropertyChanged(ref _workersCount, value, nameof(WorkersCount));
        }

        private string _assignModeratorTitle = string.Empty;

        public string AssignModeratorTitle
        {
            get => _assignModeratorTitle;
            private set => OnPropertyChanged(ref _assignModeratorTitle, value, nameof(AssignModeratorTitle));
        }

        /// <summary>
        /// False only when a non-empty pattern matched nobody; for example, pattern "ab" with 0
        /// workers and 0 guests gives false. An empty pattern always gives true.
        /// </summary>
        public bool IsMatched
        {
            get => WorkersCount + GuestsCount > 0 || IsPatternEmpty;
        }

        private TsMeetingAssignModeratorViewModel _tsMeetingAssignModeratorViewModel;

        /// <summary>
        /// The participant collection is built around the same meeting view model instance that
        /// this class drives and later disposes.
        /// </summary>
        public AssignModeratorViewModel()
        {
            _tsMeetingAssignModeratorViewModel = new TsMeetingAssignModeratorViewModel();
            _assignModeratorParticipants = new AssignModeratorNormalParticipantCollection(_tsMeetingAssignModeratorViewModel);
        }

        /// <summary>
        /// Handlers must be attached before Init and ReloadParticipants, or the first OnListUpdate
        /// raised by loadParticipants would be missed.
        /// </summary>
        protected override void OnInit(Logger.LogTransInfo logTransInfo)
        {
            base.OnInit(logTransInfo);
            RoomsToolbar.Instance?.DisableDebounce(nameof(OnInit));
            RoomsEventManager.AddHandler(this, RoomsEventType.PrintSnapshootLog, PrintSnapshootLog, nameof(OnInit));
            AddSelectedParticipant += AssignModeratorViewModel_AddSelectedParticipant;
            RemoveSelectedParticipant += AssignModeratorViewModel_RemoveSelectedParticipant;

            _tsMeetingAssignModeratorViewModel.OnListUpdate += OnListUpdate;
            _tsMeetingAssignModeratorViewModel.OnAssignModerator += OnAssignModerator;
            _tsMeetingAssignModeratorViewModel.OnHasPstnOnly += OnHasPstnOnly;
            _tsMeetingAssignModeratorViewModel.OnIsSearchModel += OnIsSearchModel;
            _tsMeetingAssignModeratorViewModel.ShouldLeaveMeeting += ShouldLeaveMeeting;
            _tsMeetingAssignModeratorViewModel.OnNetworkConnectedStatusUpdated += OnNetworkConnectedStatusUpdated;

            _tsMeetingAssignModeratorViewModel.Init();
            ReloadParticipants();
            AssignModeratorTracking.ModeratorList();
        }

        /// <summary>
        /// Zero or one selected uses the singular title key, and two or more use the plural one.
        /// Runs on every ReloadParticipants, so the title follows each check and uncheck.
        /// </summary>
        private void UpdateAssignModeratorTitle()
        {
            if (SelectedParticipants.Count <= 1)
            {
                I18NKeys.ToolbarAssignModeratorParticipantsPanelTitle.BindingExpression(this, x => x.AssignModeratorTitle);
            }
            else
            {
                I18NKeys.ToolbarAssignModeratorsParticipantsPanelTitle.BindingExpression(this, x => x.AssignModeratorTitle);
            }
        }

        /// <summary>
        /// Handlers for the static selection events; senders of any other type are ignored.
        /// </summary>
        private void AssignModeratorViewModel_RemoveSelectedParticipant(object? sender, EventArgs e)
        {
            if (sender is AssignModeratorParticipant remove)
            {
                UncheckParticipant(remove);
            }
        }

        private void AssignModeratorViewModel_AddSelectedParticipant(object? sender, EventArgs e)
        {
            if (sender is AssignModeratorParticipant add)
            {
                CheckParticipant(add);
            }
        }

        /// <summary>
        /// Undoes OnInit: the static and meeting events are detached first, so no callbacks reach
        /// this instance while the open dialogs are closed and the meeting view model is cleaned
        /// and disposed.
        /// </summary>
        protected override void OnClean(Logger.LogTransInfo logTransInfo)
        {
            RoomsToolbar.Instance?.EnableDebounce(nameof(OnClean));
            RoomsEventManager.RemoveHandler(this, nameof(OnClean));
            AddSelectedParticipant -= AssignModeratorViewModel_AddSelectedParticipant;
            RemoveSelectedParticipant -= AssignModeratorViewModel_RemoveSelectedParticipant;
            SelectedParticipants.Clear();
            AsignModeratorPages.Clear();
            AssignModeratorParticipants.Dispose();
            _tsMeetingAssignModeratorViewModel.OnListUpdate -= OnListUpdate;
            _tsMeetingAssignModeratorViewModel.OnAssignModerator -= OnAssignModerator;
            _tsMeetingAssignModeratorViewModel.OnHasPstnOnly -= OnHasPstnOnly;
            _tsMeetingAssignModeratorViewModel.OnIsSearchModel -= OnIsSearchModel;
            _tsMeetingAssignModeratorViewModel.ShouldLeaveMeeting -= ShouldLeaveMeeting;
            _tsMeetingAssignModeratorViewModel.OnNetworkConnectedStatusUpdated -= OnNetworkConnectedStatusUpdated;
            CloseNoInternetDialog();
            CloseDialogModeratorNotAssigned();
            _tsMeetingAssignModeratorViewModel.Clean();
            _tsMeetingAssignModeratorViewModel.Dispose();
            // The field is nulled last, after Clean and Dispose, so nothing in this instance keeps
            // the disposed object.
            _tsMeetingAssignModeratorViewModel = null!;
            base.OnClean(logTransInfo);
        }

        /// <summary>
        /// Writes the collection's own snapshot, then the checked list as index:type-pid-alive-name
        /// entries, then the page summary left by the last UpdatePages.
        /// </summary>
        private void PrintSnapshootLog(object? sender, RoomsEvent e)
        {
            if (e.EventType == RoomsEventType.PrintSnapshootLog)
            {
                AssignModeratorParticipants.PrintSnapshootLog();
                _checkedStringBuilder.Clear();
                for (int i = 0; i < SelectedParticipants.Count; i++)
                {
                    AssignModeratorParticipant selectedParticipant = SelectedParticipants[i];
                    _checkedStringBuilder.Append($"{i}:{selectedParticipant.ParticipantType}-{selectedParticipant.Pid}-{selectedParticipant.Alive}-{selectedParticipant.DisplayName},");
                }
                Logger.Log.Instance.Info("AssignModerator,SnapshootLog,Checked,UI," + _checkedStringBuilder.ToString());
                Logger.Log.Instance.Info("AssignModerator,SnapshootLog,Page,UI," + _pageStringBuilder.ToString());
            }
        }

        /// <summary>
        /// The title is updated first, then the search text is cleared. If the text was not already
        /// empty, this also schedules a deferred empty search alongside loadParticipants.
        /// </summary>
        private void ReloadParticipants()
        {
            UpdateAssignModeratorTitle();
            Pattern = string.Empty;
            _tsMeetingAssignModeratorViewModel.loadParticipants();
        }

        private void ShouldLeaveMeeting()
        {
            Logger.Log.Instance.Info($"{KeyWord},Start");
            OnShowToastWarningAssignModeratorEveryoneLeftTheMeeting?.Invoke(this, EventArgs.Empty);
            Logger.Log.Instance.Info($"{KeyWord},End");
        }

        /// <summary>
        /// These handlers only log the reported flags; OnListUpdate reads the same flags straight
        /// from the meeting view model.
        /// </summary>
        private void OnIsSearchModel(bool isSearchModel)
        {
            Logger.Log.Instance.Info($"{KeyWord},isSearchModel={isSearchModel}");
        }

        /// <summary>
        /// Losing the network clears any toast and opens the no-internet dialog; regaining it
        /// closes that dialog if it is still held.
        /// </summary>
        private void OnNetworkConnectedStatusUpdated(bool status)
        {
            Logger.Log.Instance.Info($"{KeyWord},status={status}");
            if (!status)
            {
                OnToastClear?.Invoke(this, EventArgs.Empty);
                ShowNoInternetDialog();
            }
            else
            {
                CloseNoInternetDialog();
            }
        }

        private void OnHasPstnOnly(bool hasPstnOnly)
        {
            Logger.Log.Instance.Info($"{KeyWord},hasPstnOnly={hasPstnOnly}");
        }

        /// <summary>
        /// Any pending toast is cleared first. On success, a checkedCount of 0 or 1 picks the
        /// single-assigned toast and 2 or more the multiple one; on failure, a dialog offers Leave
        /// or Try again.
        /// </summary>
        private void OnAssignModerator(bool success)
        {
            Logger.Log.Instance.Info($"{KeyWord},success={success},Start");
            OnToastClear?.Invoke(this, EventArgs.Empty);
            if (success)
            {
                Logger.Log.Instance.Info($"{KeyWord},OnAssignModerator,CheckedCount={checkedCount}");
                if (checkedCount <= 1)
                {
                    OnShowToastSuccessAssignModeratorOnlyOneAssigned?.Invoke(this, EventArgs.Empty);
                }
                else
                {
                    OnShowToastSuccessAssignModeratorMultipleAssigned?.Invoke(this, EventArgs.Empty);
                }
            }
            else
            {
                ShowDialogModeratorNotAssigned();
            }
            Logger.Log.Instance.Info($"{KeyWord},End");
        }

        /// <summary>
        /// The list count is read once. An empty list outside search mode is tracked, and if the
        /// meeting also has PSTN-only participants, only a warning is shown and the pages are not
        /// rebuilt. For example, count 0, pstn true and search false gives the toast, while the
        /// same values in search mode go on to the update.
        /// </summary>
        private void OnListUpdate(List<IParticipantViewModel> checkedParticipants)
        {
            bool isSearchModel = _tsMeetingAssignModeratorViewModel.getIsSearchModel();
            bool hasPstnOnly = _tsMeetingAssignModeratorViewModel.getHasPstnOnly();
            int listCount = _tsMeetingAssignModeratorViewModel.count();

            Logger.Log.Instance.Info($"{KeyWord},listCount={listCount},isSearchModel={isSearchModel},hasPstnOnly={hasPstnOnly},Start");

            if (listCount == 0 && !isSearchModel)
            {
                AssignModeratorTracking.EmptyModeratorList();
            }

            if (listCount == 0 && hasPstnOnly && !isSearchModel)
            {
                OnShowToastWarningAssignModeratorNoOneEligible?.Invoke(this, EventArgs.Empty);
                Logger.Log.Instance.Info($"{KeyWord},listCount={listCount},isSearchModel={isSearchModel},hasPstnOnly={hasPstnOnly},OnShowToastWarningAssignModeratorNoOneEligible,End");
            }
            else
            {
                var sw = new Stopwatch();
                sw.Start();
                UpdateAssignModeratorParticipants(isSearchModel, checkedParticipants);
                sw.Stop();
                Logger.Log.Instance.Info($"{KeyWord},AssignModeratorOnListUpdate,Cost={sw.ElapsedMilliseconds}ms,listCount={listCount},isSearchModel={isSearchModel},hasPstnOnly={hasPstnOnly},Count={AssignModeratorParticipants.Participants.Count},End");
            }
        }

        /// <summary>
        /// Selection is checked with Contains, so a participant already in the list is logged and
        /// ignored. The Pid goes to the meeting view model, then ReloadParticipants clears the
        /// search and reloads, and the next OnListUpdate overwrites SelectedParticipants from the
        /// collection.
        /// </summary>
        public void CheckParticipant(AssignModeratorParticipant add)
        {
            if (isUpdating)
            {
                return;
            }
            string keyword = $"{KeyWord},CheckParticipant,Pid={add.Pid},DisplayName={add.DisplayName}";
            if (SelectedParticipants.Contains(add))
            {
                Logger.Log.Instance.Warn($"{keyword},Return");
                return;
            }
            SelectedParticipants.Add(add);
            _tsMeetingAssignModeratorViewModel.checkParticipant(add.Pid);
            OnPropertyChanged(nameof(IsNoneSelected));
            ReloadParticipants();
            Logger.Log.Instance.Info($"{keyword},Success");
        }

        /// <summary>
        /// The mirror of CheckParticipant: removing a participant that is not selected is logged
        /// and ignored, and the real list is rebuilt by the reload that follows.
        /// </summary>
        public void UncheckParticipant(AssignModeratorParticipant remove)
        {
            if (isUpdating)
            {
                return;
            }
            string keyword = $"{KeyWord},UncheckParticipant,Pid={remove.Pid},DisplayName={remove.DisplayName}";
            if (!SelectedParticipants.Contains(remove))
            {
                Logger.Log.Instance.Warn($"{keyword},Return");
                return;
            }
            SelectedParticipants.Remove(remove);
            _tsMeetingAssignModeratorViewModel.uncheckParticipant(remove.Pid);
            OnPropertyChanged(nameof(IsNoneSelected));
            ReloadParticipants();
            Logger.Log.Instance.Info($"{keyword},Success");
        }

        /// <summary>
        /// Runs from the Debounce callback in the Pattern setter; results come back through
        /// OnListUpdate with search mode reported.
        /// </summary>
        private void LoadParticipantsByPattern(string pattern)
        {
            Logger.Log.Instance.Info($"{KeyWord},Start");
            _tsMeetingAssignModeratorViewModel.search(pattern);
            Logger.Log.Instance.Info($"{KeyWord},End");
        }

        /// <summary>
        /// The primary button leaves the meeting without a network check, and the other button
        /// reloads the list so the user can choose again.
        /// </summary>
        private void ShowDialogModeratorNotAssigned()
        {
            Logger.Log.Instance.Info($"{KeyWord},Start");
            if (dialogModeratorNotAssigned == null)
            {
                dialogModeratorNotAssigned = DialogUtil.GetConfirmDialog(I18NKeys.ToolbarAssignModeratorParticipantsPanelAssignFailDialogTitle, I18NKeys.ToolbarAssignModeratorParticipantsPanelAssignFailDialogContent, I18NKeys.ToolbarAssignModeratorParticipantsPanelAssignFailDialogButtonLeave, I18NKeys.ToolbarAssignModeratorParticipantsPanelAssignFailDialogButtonTryagain, (isPrimaryButton) =>
                {
                    if (isPrimaryButton)
                    {
                        Logger.Log.Instance.Info($"{KeyWord},User Select ButtonLeave");
                        LeaveMeeting();
                    }
                    else
                    {
                        Logger.Log.Instance.Info($"{KeyWord},User Select Tryagain");
                        ReloadParticipants();
                    }
                }, nameof(ShowDialogModeratorNotAssigned));
            }
            dialogModeratorNotAssigned.ShowDialog();
            // Cleared once ShowDialog returns, so the next failure builds a fresh dialog.
            dialogModeratorNotAssigned = null;
            Logger.Log.Instance.Info($"{KeyWord},End");
        }

        private void CloseDialogModeratorNotAssigned()
        {
            Logger.Log.Instance.Info($"{KeyWord},Start");
            if (dialogModeratorNotAssigned == null)
            {
                Logger.Log.Instance.Info($"{KeyWord},Return");
                return;
            }
            dialogModeratorNotAssigned.Close();
            dialogModeratorNotAssigned = null;
            Logger.Log.Instance.Info($"{KeyWord},End");
        }

        /// <summary>
        /// A simple dialog with no callback; it is closed by the user or by CloseNoInternetDialog
        /// when the network returns.
        /// </summary>
        private void ShowNoInternetDialog()
        {
            Logger.Log.Instance.Info($"{KeyWord},Start");
            if (noInternetDialog == null)
            {
                noInternetDialog = DialogUtil.GetSimpleDialog(I18NKeys.ToolbarAssignModeratorParticipantsPanelAssignNoInternetDialogTitle.GetLocalizationString(), I18NKeys.ToolbarAssignModeratorParticipantsPanelAssignNoInternetDialogContent.GetLocalizationString(), null, nameof(ShowNoInternetDialog));
            }
            noInternetDialog.ShowDialog();
            noInternetDialog = null;
            Logger.Log.Instance.Info($"{KeyWord},End");
        }

        private void CloseNoInternetDialog()
        {
            Logger.Log.Instance.Info($"{KeyWord},Start");
            if (noInternetDialog == null)
            {
                Logger.Log.Instance.Info($"{KeyWord},Return");
                return;
            }
            noInternetDialog.Close();
            noInternetDialog = null;
            Logger.Log.Instance.Info($"{KeyWord},End");
        }

        /// <summary>
        /// Without a network, only the dialog is shown. Otherwise the waiting toast is raised and
        /// the checked count is captured before assignModerators, because the result arrives later
        /// through OnAssignModerator, which reads that count.
        /// </summary>
        public void RunAssignandLeaveMeeting()
        {
            Logger.Log.Instance.Info($"{KeyWord},Start");
            if (!RoomsApplication.Instance.IsNetworkAvailable)
            {
                ShowNoInternetDialog();
                Logger.Log.Instance.Info($"{KeyWord},Return,No Network");
                return;
            }
            OnShowToastWaiting?.Invoke(this, EventArgs.Empty);

            checkedCount = (int)_tsMeetingAssignModeratorViewModel.getCheckedCount();
            AssignModeratorTracking.TapAssignAndLeave(checkedCount);
            // A list count of exactly 1 is tracked separately before the assign call.
            if (_tsMeetingAssignModeratorViewModel.count() == 1)
            {
                AssignModeratorTracking.OnlyOneModeratorAtAssign();
            }

            _tsMeetingAssignModeratorViewModel.assignModerators();
            Logger.Log.Instance.Info($"{KeyWord},getCheckedCount={checkedCount}");
        }

        /// <summary>
        /// Same network gate as the assign path, but it leaves the meeting without assigning
        /// anyone.
        /// </summary>
        public void RunLeaveMeeting()
        {
            Logger.Log.Instance.Info($"{KeyWord},Start");
            if (!RoomsApplication.Instance.IsNetworkAvailable)
            {
                ShowNoInternetDialog();
                Logger.Log.Instance.Info($"{KeyWord},Return,No Network");
                return;
            }
            AssignModeratorTracking.TapLeave();
            if (_tsMeetingAssignModeratorViewModel.count() == 1)
            {
                AssignModeratorTracking.OnlyOneModeratorAtLeave();
            }
            _tsMeetingAssignModeratorViewModel.leaveMeeting();
            Logger.Log.Instance.Info($"{KeyWord},End");
        }

        /// <summary>
        /// No network check here; it is used by the assign-failure dialog's leave button.
        /// </summary>
        public void LeaveMeeting()
        {
            Logger.Log.Instance.Info($"{KeyWord},LeaveMeeting");
            _tsMeetingAssignModeratorViewModel.leaveMeeting();
        }

        /// <summary>
        /// The order matters: the collection is updated before the counts are read, pages are
        /// rebuilt from the updated collection, and the selection is synced last. isUpdating blocks
        /// check, uncheck and navigation throughout.
        /// </summary>
        private void UpdateAssignModeratorParticipants(bool searchMode, List<IParticipantViewModel> checkedParticipants)
        {
            Logger.Log.Instance.Info($"{KeyWord},Start");
            // Switching between search and full list resets the page to 0 before UpdatePages
            // clamps and applies it.
            if (isSearchMode != searchMode)
            {
                NowPageIndex = 0;
            }
            isSearchMode = searchMode;
            isUpdating = true;
            AssignModeratorParticipants.Update(searchMode, checkedParticipants);
            GuestsCount = AssignModeratorParticipants.GuestsCount;
            WorkersCount = AssignModeratorParticipants.WorkersCount;
            UpdatePages();
            SyncCheckedList();
            OnPropertyChanged(nameof(IsMatched));
            isUpdating = false;
            Logger.Log.Instance.Info($"{KeyWord},End");
        }

        /// <summary>
        /// Clears and refills from GetCheckedList, so a locally added entry that the collection
        /// does not report as checked is dropped here.
        /// </summary>
        private void SyncCheckedList()
        {
            List<AssignModeratorParticipant> cachedSelected = AssignModeratorParticipants.GetCheckedList();
            SelectedParticipants.Clear();
            foreach (var participant in cachedSelected)
            {
                SelectedParticipants.Add(participant);
            }
            OnPropertyChanged(nameof(IsNoneSelected));
        }

        /// <summary>
        /// Ignored while a list update is in progress, because UpdatePages calls InitPage itself.
        /// </summary>
        public void NavigatePage(int pageNo)
        {
            if (isUpdating)
            {
                return;
            }
            InitPage(pageNo);
            Logger.Log.Instance.Info($"{KeyWord},NavigatePage={pageNo}");
        }

        /// <summary>
        /// Exactly the page whose Index equals pageNo is selected and listening, and all others
        /// stop listening. The title style comes from that page; if no page matches, every page is
        /// deselected but NowPageIndex is still set.
        /// </summary>
        private void InitPage(int pageNo)
        {
            Logger.Log.Instance.Info($"{KeyWord},InitPage={pageNo},Start");
            for (int i = 0; i < AsignModeratorPages.Count; i++)
            {
                var page = AsignModeratorPages[i];
                if (page.Index == pageNo)
                {
                    page.Selected = true;
                    ParticipantViewTitleStyle = page.ParticipantViewTitleStyle;
                    page.StartListening();
                }
                else
                {
                    page.Selected = false;
                    page.StopListening();
                }
            }
            NowPageIndex = pageNo;
            Logger.Log.Instance.Info($"{KeyWord},End");
        }

        /// <summary>
        /// Splits the participant list into pages of at most eight in list order; for example, 19
        /// participants give pages 0, 1 and 2 holding 8, 8 and 3.
        /// </summary>
        private void UpdatePages()
        {
            Logger.Log.Instance.Info($"{KeyWord},Start");
            var sw = new Stopwatch();
            sw.Start();
            List<AssignModeratorPage> pages = new List<AssignModeratorPage>();
            int count = 0;
            int index = -1;
            int guestCount = 0;
            int workerCount = 0;
            List<AssignModeratorParticipant> filteredParticipants = AssignModeratorParticipants.Participants;
            for (int i = 0; i < filteredParticipants.Count; i++)
            {
                // Checked before adding, so the ninth participant starts a new page with its guest
                // and worker counters reset.
                if (count >= 8)
                {
                    count = 0;
                    guestCount = 0;
                    workerCount = 0;
                }

                if (count == 0)
                {
                    index++;
                    pages.Add(new AssignModeratorPage
                    {
                        Index = index
                    });
                }
                var participant = filteredParticipants[i];
                pages[index].Participants.Add(participant);

                // Only INCALL counts as a worker and GUEST as a guest; other types fill a slot on
                // the page but move neither counter.
                if (participant.ParticipantType == AssignModeratorParticipantType.INCALL)
                {
                    workerCount++;
                }
                else if (participant.ParticipantType == AssignModeratorParticipantType.GUEST)
                {
                    guestCount++;
                }
                count++;

                // Evaluated after each add, so the page keeps the style that matches its final
                // mix. For example, 3 guests give Guest1, 6 guests give Guest2, 5 workers give
                // Worker2, and 2 workers plus 1 guest give Both; a page with neither type keeps
                // the style it was created with.
                if (guestCount > 0 && guestCount <= 4 && workerCount == 0)
                {
                    pages[index].ParticipantViewTitleStyle = ParticipantViewTitle.Guest1.ToString();
                }
                else if (guestCount > 4 && guestCount <= 8 && workerCount == 0)
                {
                    pages[index].ParticipantViewTitleStyle = ParticipantViewTitle.Guest2.ToString();
                }
                else if (workerCount > 0 && workerCount <= 4 && guestCount == 0)
                {
                    pages[index].ParticipantViewTitleStyle = ParticipantViewTitle.Worker1.ToString();
                }
                else if (workerCount > 4 && workerCount <= 8 && guestCount == 0)
                {
                    pages[index].ParticipantViewTitleStyle = ParticipantViewTitle.Worker2.ToString();
                }
                else if (guestCount > 0 && workerCount > 0)
                {
                    pages[index].ParticipantViewTitleStyle = ParticipantViewTitle.Both.ToString();
                }

            }
            
            // The list is replaced rather than edited, and the property is notified so the view
            // rebinds.
            _assignModeratorPages = new List<AssignModeratorPage>(pages);
            OnPropertyChanged(nameof(AsignModeratorPages));

            PageCount = _assignModeratorPages.Count;
            PageCountChanged?.Invoke(this, PageCount);

            // With no pages the index resets to 0 and InitPage is skipped. Otherwise it is clamped
            // to the last page; for example, index 3 with 2 pages becomes 1, and that page is then
            // selected.
            if (PageCount == 0)
            {
                NowPageIndex = 0;
            }
            else
            {
                if (NowPageIndex > PageCount - 1)
                {
                    NowPageIndex = PageCount - 1;
                }
                InitPage(NowPageIndex);
            }
            // Summarises each page as position:index-selected-count-style for the snapshot log.
            _pageStringBuilder.Clear();
            for (int j = 0; j < pages.Count; j++)
            {
                var page = pages[j];
                _pageStringBuilder.Append($"{j}:{page.Index}-{page.Selected}-{page.Participants.Count}-{page.ParticipantViewTitleStyle},");
            }
            sw.Stop();
            Logger.Log.Instance.Info($"{KeyWord},Cost={sw.ElapsedMilliseconds}ms,End");
        }

        /// <summary>
        /// Only the member names are used, stored as strings in each page's
        /// ParticipantViewTitleStyle.
        /// </summary>
        enum ParticipantViewTitle
        {
            Worker1,
            Worker2,
            Guest1,
            Guest2,
            Both
        }

        /// <summary>
        /// Goes through the Pattern setter, so a non-empty pattern triggers a deferred empty search
        /// that returns to the full list.
        /// </summary>
        public void CleanPatten()
        {
            Pattern = string.Empty;
        }
    }
}
