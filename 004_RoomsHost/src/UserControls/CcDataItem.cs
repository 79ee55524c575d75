/*
 * Holds one closed-caption entry for binding: speaker identity and avatar fields plus the
 * transcript text. Every property setter stores the value and raises PropertyChanged. An item is
 * filled either from a TranscriptEventItem through SetValue or from an explicit model id, name and
 * script. ToString builds a log line with the name and headshot URL passed through desensitizing
 * extensions.
 */
using DranoNex;
using RoomsHost.Common.Extensions;
using System.ComponentModel;
using RoomsHost.Utils;
using RoomsHost.Utils.Logger;
using System.Runtime.CompilerServices;

namespace RoomsHost.UserControls
{
    public class CcDataItem : INotifyPropertyChanged
    {
        public bool IsDailIn
        {
            get => isDailIn;
            set
            {
                OnPropertyChanged(ref isDailIn, value);
            }
        }

        public bool IsRoomExtension
        {
            get => isRoomExtension;
            set
            {
                OnPropertyChanged(ref isRoomExtension, value);
            }
        }

        public string HeadshotUrl
        {
            get => headshotUrl;
            set
            {
                OnPropertyChanged(ref headshotUrl, value);
            }
        }

        public int HeadshotColorIndex
        {
            get => headshotColorIndex;
            set
            {
                OnPropertyChanged(ref headshotColorIndex, value);
            }
        }

        public string InitialsAvatarName
        {
            get => initialsAvatarName;
            set
            {
                // When the extension check fails, the value is logged and replaced by an empty
                // string before it is stored.
                if (!value.IsEnglishLettersAndNumbers())
                {
                    Log.Instance.Error($"[ParticipantViewModel],HashCode:{this.GetHashCode()},InitialsAvatarName,DisplayName={DisplayName4Log},InitialsAvatarName={value},UnSupported");
                    value = string.Empty;
                }
                OnPropertyChanged(ref initialsAvatarName, value);
            }
        }

        public long Seq
        {
            get => seq;
            set
            {
                OnPropertyChanged(ref seq, value);
            }
        }

        public long ModelId { get; private set; }
        public string DisplayName
        {
            get => displayName;
            set
            {
                // The assignment here and the one in OnPropertyChanged set the same value, so the
                // setter always notifies.
                if (value != displayName)
                {
                    displayName = value;
                }
                OnPropertyChanged(ref displayName, value);
            }
        }

        /// <summary>
        /// 经过脱敏处理
        /// </summary>
        public string DisplayName4Log => DisplayName.SensitiveDesensitization();
        public string Transcript
        {
            get => transcript;
            set
            {
                OnPropertyChanged(ref transcript, value);
            }
        }

        private bool isDailIn;
        private bool isRoomExtension;
        private string headshotUrl = string.Empty;
        private int headshotColorIndex;
        private string initialsAvatarName = string.Empty;
        private long seq;
        private string displayName = string.Empty;
        /// <summary>
        /// Unlike the other string fields this starts as null, so an item built from a null
        /// TranscriptEventItem has a null Transcript.
        /// </summary>
        private string transcript;

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Assigns and notifies unconditionally, so even setting an equal value raises
        /// PropertyChanged.
        /// </summary>
        protected void OnPropertyChanged<T>(ref T propertyValue, T newValue, [CallerMemberName] string propertyName = null)
        {
            propertyValue = newValue;
            OnPropertyChanged(propertyName);
        }
        #endregion

        /// <summary>
        /// A null item leaves every field at its default: ModelId 0, empty strings and a null
        /// transcript.
        /// </summary>
        public CcDataItem(TranscriptEventItem transcriptItem)
        {
            if (transcriptItem is null)
            {
                return;
            }
            SetValue(transcriptItem);
        }

        public CcDataItem(long modelId, string participantName, string script)
        {
            ModelId = modelId;
            DisplayName = participantName;
            Transcript = script;
            // A model id of -1 marks the entry as coming from a room extension.
            if (ModelId == -1)
            {
                IsRoomExtension = true;
            }
        }

        public void SetValue(TranscriptEventItem transcriptItem)
        {
            // The event timestamp doubles as the sequence value.
            Seq = transcriptItem.timestamp;
            ModelId = transcriptItem.modelId;
            DisplayName = transcriptItem.name;
            Transcript = transcriptItem.transcript;
            HeadshotUrl = transcriptItem.avatarHeadshotUrl;
            IsDailIn = transcriptItem.avatarIsDailin;
            IsRoomExtension = transcriptItem.avatarIsRooms;
            InitialsAvatarName = transcriptItem.avatarInitName;
            // Narrowed to int with a plain cast.
            HeadshotColorIndex = (int)transcriptItem.avatarHeadshotColorIndex;
        }

        public override string ToString()
        {
            // The transcript text is written as is; only the name and URL are desensitized.
            return $"[CcDataItem] Seq:{seq}, ModelId:{ModelId}, DisplayName:{DisplayName4Log}, HeadshotUrl:{HeadshotUrl.UrlDesensitization()}, Transcript:{Transcript}";
        }
    }
}
