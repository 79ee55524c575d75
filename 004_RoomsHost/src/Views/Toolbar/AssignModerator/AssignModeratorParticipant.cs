/*
 * Represents one cell of the moderator-assignment list: either a real participant wrapped from an
 * IParticipantViewModel, or a placeholder of type None used to pad pages. Its display properties
 * raise change notifications for binding, and while it listens, a lazily created
 * ParticipantViewModel wrapper pushes name, headshot and initials updates into them. The owning
 * collection sets Alive and RowIndex through UpdateRowIndex. Every change to Selected is reported
 * to AssignModeratorViewModel's add or remove call, so the selection held there follows the
 * entries.
 */
using System;
using System.Reflection.Metadata;
using System.Security.Cryptography;

using RoomsHost.Common;
using RoomsHost.Utils;
using RoomsHost.Utils.Logger;
using RoomsHost.ViewModels;

using DranoNex;

namespace RoomsHost.Views.Toolbar.AssignModerator
{
    public class AssignModeratorParticipant : ViewModelBase
    {
        private bool isDailIn = false;

        private bool isRoomExtension = false;

        public string Pid { get; private set; } = String.Empty;

        public AssignModeratorParticipantType ParticipantType { get; private set; } = AssignModeratorParticipantType.None;

        private string _displayName = String.Empty;

        private AssignModeratorParticipant()
        {

        }

        /// <summary>
        /// Placeholder constructor: with no Pid and no participant, StartListening returns at once
        /// and IsShow is false; the display name is fixed text.
        /// </summary>
        public AssignModeratorParticipant(AssignModeratorParticipantType type)
        {
            ParticipantType = type;
            DisplayName = "RC_Rooms_None_Item";
            Pid = String.Empty;
            BeldavoParticipantViewModel = null;
        }

        /// <summary>
        /// Copies the name and Pid once; later name changes arrive only after StartListening.
        /// </summary>
        public AssignModeratorParticipant(AssignModeratorParticipantType type, IParticipantViewModel participantViewModel)
        {
            ParticipantType = type;
            DisplayName = participantViewModel.getName();
            Pid = participantViewModel.getPid();
            BeldavoParticipantViewModel = participantViewModel;
        }

        private DranoNex.ViewModels.ParticipantViewModel? _mgrParticipantViewModel = null;
        public DranoNex.IParticipantViewModel? BeldavoParticipantViewModel { get; private set; }

        /// <summary>
        /// Creates the wrapper once and reuses it across Stop/Start pairs, then subscribes and
        /// pulls the current values so the display is right before any event arrives. Each call
        /// subscribes again, so calls need to alternate with StopListening, or each event is
        /// handled more than once.
        /// </summary>
        public void StartListening()
        {
            if (BeldavoParticipantViewModel == null)
            {
                return;
            }
            if (_mgrParticipantViewModel == null)
            {
                _mgrParticipantViewModel = new DranoNex.ViewModels.ParticipantViewModel(BeldavoParticipantViewModel);
                _mgrParticipantViewModel.Init();
            }
            _mgrParticipantViewModel.OnName += this.OnName;
            _mgrParticipantViewModel.OnHeadShotUrlUpdated += this.OnHeadShotUrlUpdated;
            _mgrParticipantViewModel.OnInitialsAvatarName += this.OnInitialsAvatarName;

            DisplayName = _mgrParticipantViewModel.getName();
            HeadshotColorIndex = (int)_mgrParticipantViewModel.getHeadshotColor();
            InitialsAvatarName = _mgrParticipantViewModel.getInitialsAvatarName();
            HeadshotUrl = _mgrParticipantViewModel.getHeadshotUrl();
        }

        private void OnInitialsAvatarName(string initialsAvatarName)
        {
            this.InitialsAvatarName = initialsAvatarName;
        }

        private void OnHeadShotUrlUpdated(string headurl)
        {
            this.HeadshotUrl = headurl;
        }

        private void OnName(string name)
        {
            this.DisplayName = name;
        }

        /// <summary>
        /// Unsubscribes but keeps the wrapper, so a later StartListening reuses it; Dispose is what
        /// releases it.
        /// </summary>
        public void StopListening()
        {
            if (_mgrParticipantViewModel == null)
            {
                return;
            }
            _mgrParticipantViewModel.OnName -= this.OnName;
            _mgrParticipantViewModel.OnHeadShotUrlUpdated -= this.OnHeadShotUrlUpdated;
            _mgrParticipantViewModel.OnInitialsAvatarName -= this.OnInitialsAvatarName;
        }

        /// <summary>
        /// After this, BeldavoParticipantViewModel is null, so StartListening returns early and the
        /// entry stays static.
        /// </summary>
        public void Dispose()
        {
            // An entry that never started listening has no wrapper, so it returns here with its
            // participant reference kept.
            if (_mgrParticipantViewModel == null)
            {
                return;
            }
            _mgrParticipantViewModel.Clean();
            _mgrParticipantViewModel = null;
            BeldavoParticipantViewModel = null;
        }

        #region Show Props

        public bool IsDailIn
        {
            get => isDailIn;
            set => OnPropertyChanged(ref isDailIn, value);
        }

        public bool IsRoomExtension
        {
            get => isRoomExtension;
            set => OnPropertyChanged(ref isRoomExtension, value);
        }

        private string headshotUrl = String.Empty;
        public string HeadshotUrl
        {
            get => headshotUrl;
            set => OnPropertyChanged(ref headshotUrl, value);
        }
        private int headshotColorIndex = 0;
        public int HeadshotColorIndex
        {
            get => headshotColorIndex;
            set => OnPropertyChanged(ref headshotColorIndex, value);
        }
        private string initialsAvatarName = String.Empty;
        public string InitialsAvatarName
        {
            get => initialsAvatarName;
            set
            {
                // A value that fails IsEnglishLettersAndNumbers is logged and stored as an empty
                // string instead.
                var target = value;
                if (target.IsEnglishLettersAndNumbers() == false)
                {
                    //不支持生成缩写头像【非字母或数字】
                    Log.Instance.Error($"[{GetType().Name}],HashCode:{GetHashCode()},InitialsAvatarName,DisplayName={DisplayName},InitialsAvatarName={value},UnSupported");
                    target = String.Empty;
                }
                OnPropertyChanged(ref initialsAvatarName, target);
            }
        }
#endregion

        public bool Alive { get; private set; } = false;

        public int RowIndex { get; private set; }

        /// <summary>
        /// The collection calls this with -1 for every entry before each scan, and with the row
        /// index for rows still present. A negative index marks the entry not alive and deselects
        /// it, which also reports the removal; a non-negative index revives it but leaves Selected
        /// unchanged.
        /// </summary>
        public void UpdateRowIndex(int rowIndex)
        {
            RowIndex = rowIndex;
            if (RowIndex < 0)
            {
                Alive = false;
                Selected = false;
            }
            else
            {
                Alive = true;
            }
        }

        public string DisplayName
        {
            get => _displayName;
            private set
            {
                _displayName = value;
                OnPropertyChanged("DisplayName");
            }
        }

        private bool _selected = false;
        public bool Selected
        {
            get => _selected;
            // The add or remove call runs on every set, even when the value does not change, and
            // comes before the change notification.
            set
            {
                _selected = value;
                if (_selected)
                {
                    AssignModeratorViewModel.RunAddSelectedParticipant(this);
                }
                else
                {
                    AssignModeratorViewModel.RunRemoveSelectedParticipant(this);
                }
                OnPropertyChanged("Selected");
            }
        }

        /// <summary>
        /// False only for placeholders of type None.
        /// </summary>
        public bool IsShow => ParticipantType != AssignModeratorParticipantType.None;

        public void Uncheck()
        {
            this.Selected = false;
        }
    }
}
