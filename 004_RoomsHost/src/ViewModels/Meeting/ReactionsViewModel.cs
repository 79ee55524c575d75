/*
 * Holds the display state for meeting reactions on one video cell: the reaction icon size, a top
 * margin for one thumbnail layout, the current feedback type and a feeling string. A view change
 * from UpdateViewName picks the icon size, recomputes the margin and re-routes feedback.
 * UpdateParticipantCount then refines the icon size, but only in GalleryView. The feedback type
 * chosen by UpdateReactionFeedback, together with ViewName and HasVideo, decides whether the type
 * goes to FeedbackType or to FeedbackTypeForMask. The thumbnail fields set by
 * UpdateSpeakerSpecialMarginTop are kept so that a later view change can recompute the margin from
 * them.
 */
using RoomsHost.Common.Enums;
using RoomsHost.Common.Extensions;
using RoomsHost.Common.Services;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.Render.RenderElements;

namespace RoomsHost.ViewModels.Meeting
{
    public class ReactionsViewModel : ViewModelBase
    {
        /// <summary>
        /// Top margins used when a visible thumbnail sits at
        /// ACTIVE_SPEAKER_SPECIAL_THUMBNAIL_POSITION: the NORMAL value applies to a "NORMAL"
        /// thumbnail, the LARGE value to any other size string.
        /// </summary>
        public const int ACTIVE_SPEAKER_LEFT_MARGIN_TOP_NORMAL = 210;
        public const int ACTIVE_SPEAKER_LEFT_MARGIN_TOP_LARGE = 270;
        public const string ACTIVE_SPEAKER_SPECIAL_THUMBNAIL_POSITION = "LEFT_TOP";

        private string _feelingString = string.Empty;
        private ReactionsSizeType _iconSize = ReactionsSizeType.Default;
        private bool _needAnimation = true;
        private string _participantName = string.Empty;
        private bool _hasVideo = true;
        private string _thumbnailPosition = "RIGHT_TOP"; // select from Thumbnail.LocationParams
        private string _thumbnailSize = "NORMAL"; // select from Thumbnail.SizeParams
        private RoomsHost.Utils.Render.RenderElements.ViewType _viewName = RoomsHost.Utils.Render.RenderElements.ViewType.GalleryView;
        /// <summary>
        /// The feedback type last requested by a caller. It is kept apart from FeedbackType because
        /// it may be shown through FeedbackTypeForMask instead.
        /// </summary>
        private EFeedbackType _currentFeedbackType = EFeedbackType.NONE;
        private int _specialMarginTop;
        private bool _thumbnailVisible;
        private bool useReactionsMask;

        /// <summary>
        /// Extends the base KeyWord with the view, icon size and special margin, so these values
        /// appear wherever KeyWord is used.
        /// </summary>
        public override string KeyWord => $"{base.KeyWord}|VName:{ViewName}|ISize:{IconSize}|SMarginTop:{SpecialMarginTop}> ";
        public bool HasVideo
        {
            get => _hasVideo;
            // Re-routes the current feedback after every assignment, because HasVideo decides
            // between FeedbackType and FeedbackTypeForMask in the three views checked by
            // InternalUpdateReactionFeedback.
            set
            {
                OnPropertyChanged(ref _hasVideo, value, nameof(HasVideo));

                InternalUpdateReactionFeedback(new LogTransInfo());
            }
        }

        public string ParticipantName
        {
            get => _participantName;
            set => OnPropertyChanged(ref _participantName, value, nameof(ParticipantName));
        }

        public int SpecialMarginTop
        {
            get => _specialMarginTop;
            set => OnPropertyChanged(ref _specialMarginTop, value, nameof(SpecialMarginTop));
        }

        public ReactionsSizeType IconSize
        {
            get => _iconSize;
            set => OnPropertyChanged(ref _iconSize, value, nameof(IconSize));
        }

        private EFeedbackType _feedbackType;

        public EFeedbackType FeedbackType
        {
            get => _feedbackType;
            private set
            {
                OnPropertyChanged(ref _feedbackType, value, nameof(FeedbackType));
            }
        }

        private EFeedbackType _feedbackTypeForMask;

        public EFeedbackType FeedbackTypeForMask
        {
            get => _feedbackTypeForMask;
            private set
            {
                OnPropertyChanged(ref _feedbackTypeForMask, value, nameof(FeedbackTypeForMask));
            }
        }

        public string FeelingString
        {
            get => _feelingString;
            set => OnPropertyChanged(ref _feelingString, value, nameof(FeelingString));
        }

        public RoomsHost.Utils.Render.RenderElements.ViewType ViewName
        {
            get => _viewName;
            private set => OnPropertyChanged(ref _viewName, value, nameof(ViewName));
        }

        public void UpdateViewName(LogTransInfo logTransInfo, RoomsHost.Utils.Render.RenderElements.ViewType viewName)
        {
            var lti = new LogTransInfo(logTransInfo);
            LogInfo($"Start,ViewName={ViewName}", lti);
            // The start log shows the old ViewName. The assignment must come before
            // InternalUpdateViewName, which reads ViewName.
            ViewName = viewName;

            InternalUpdateViewName(lti);
            LogInfo($"End", lti);
        }

        public void UpdateParticipantName(LogTransInfo logTransInfo, string participantName)
        {
            var lti = new LogTransInfo(logTransInfo);
            if (ParticipantName != participantName)
            {
                LogInfo($"{ParticipantName.SensitiveDesensitization()}=>{participantName.SensitiveDesensitization()}", lti);
            }

            // Assigned even when unchanged; OnPropertyChanged is then called with an equal value.
            ParticipantName = participantName;
        }

        /// <summary>
        /// update ViewName
        /// </summary>
        private void InternalUpdateViewName(LogTransInfo logTransInfo)
        {
            // Picks the icon size from the view type, then recomputes the special margin and the
            // feedback routing, since both depend on the new view. Any view type not listed,
            // GalleryView included, falls to Default; GalleryView is refined later by
            // UpdateParticipantCount.
            IconSize = ReactionsSizeType.Small;
            switch (ViewName)
            {
                case RoomsHost.Utils.Render.RenderElements.ViewType.ActiveSpeakerView:
                case RoomsHost.Utils.Render.RenderElements.ViewType.SpotlightView:
                case RoomsHost.Utils.Render.RenderElements.ViewType.LayoutGalleryViewGalleryView:
                case RoomsHost.Utils.Render.RenderElements.ViewType.LayoutGalleryViewActiveSpeakerView:
                    IconSize = ReactionsSizeType.Small;
                    break;
                case RoomsHost.Utils.Render.RenderElements.ViewType.SpeakerSwitchView:
                case RoomsHost.Utils.Render.RenderElements.ViewType.ShareView:
                case RoomsHost.Utils.Render.RenderElements.ViewType.LargeGalleryView:
                case RoomsHost.Utils.Render.RenderElements.ViewType.LargeGalleryViewLayoutGalleryView:
                case RoomsHost.Utils.Render.RenderElements.ViewType.FocusSwitch:
                case RoomsHost.Utils.Render.RenderElements.ViewType.LargeGalleryViewPinVideo:
                case RoomsHost.Utils.Render.RenderElements.ViewType.ThreeInOneActiveSpeaker:
                case RoomsHost.Utils.Render.RenderElements.ViewType.ThreeInOneShare:
                case RoomsHost.Utils.Render.RenderElements.ViewType.ThreeInOneGallery:
                case RoomsHost.Utils.Render.RenderElements.ViewType.ThreeInOnePinVideo:
                    IconSize = ReactionsSizeType.ExtraLarge;
                    break;
                case RoomsHost.Utils.Render.RenderElements.ViewType.PinVideoView:
                case RoomsHost.Utils.Render.RenderElements.ViewType.ThumbnailView:
                case RoomsHost.Utils.Render.RenderElements.ViewType.ActiveSpeakerView_BottomRight:
                case RoomsHost.Utils.Render.RenderElements.ViewType.ActiveSpeakerView_BottomLeft:
                    IconSize = ReactionsSizeType.Medium;
                    break;
                case RoomsHost.Utils.Render.RenderElements.ViewType.SpeakerGalleryView:
                    IconSize = ReactionsSizeType.Normal;
                    break;
                default:
                    IconSize = ReactionsSizeType.Default;
                    break;
            }

            InternalUpdateSpeakerSpecialMarginTop(logTransInfo);
            InternalUpdateReactionFeedback(logTransInfo);
        }

        public void UpdateParticipantCount(LogTransInfo logTransInfo, int participantCount)
        {
            var lti = new LogTransInfo(logTransInfo);
            LogInfo($"Start,participantCount={participantCount}", lti);
            // Only GalleryView sizes icons by participant count. Other views keep the size chosen
            // in InternalUpdateViewName.
            if (ViewName != RoomsHost.Utils.Render.RenderElements.ViewType.GalleryView)
            {
                LogInfo($"Return,ViewName={ViewName} is not GalleryView, ", lti);
                return;
            }

            // Clears the special margin, which is never needed in GalleryView.
            SpecialMarginTop = 0;

            // Tiers by count: 1 to 4 gives Large, 5 to 16 gives Default, 17 or more gives Medium.
            // For example, 9 participants fall into Default. A count of zero or less also gives
            // Large.
            if (participantCount <= 4)
            {
                IconSize = ReactionsSizeType.Large;
            }
            else if (participantCount > 4 && participantCount <= 16)
            {
                IconSize = ReactionsSizeType.Default;
            }
            else
            {
                IconSize = ReactionsSizeType.Medium;
            }

            LogInfo(
                $"End，SpecialMarginTop={SpecialMarginTop},participantCount={participantCount},IconSize={IconSize}",
                lti);
        }

        public void UpdateSpeakerSpecialMarginTop(LogTransInfo logTransInfo, string thumbnailSize,
bool isThumbnailVisible, string thumbnailPosition)
        {
            var lti = new LogTransInfo(logTransInfo);
            LogInfo($"Start", lti);
            // The values are stored in fields so that InternalUpdateViewName can reuse the latest
            // thumbnail state when the view changes later.
            _thumbnailVisible = isThumbnailVisible;
            _thumbnailSize = thumbnailSize;
            _thumbnailPosition = thumbnailPosition;
            InternalUpdateSpeakerSpecialMarginTop(lti);
            LogInfo($"End,SpecialMarginTop={SpecialMarginTop}", lti);
        }

        private void InternalUpdateSpeakerSpecialMarginTop(LogTransInfo logTransInfo)
        {
            var lti = new LogTransInfo(logTransInfo);
            LogInfo(
                $"Start,thumbnailSize={_thumbnailSize}, isThumbnailVisible={_thumbnailVisible}, thumbnailPosition={_thumbnailPosition}",
                lti);

            // In the default stage “isThumbnailVisible”: True,“thumbnailSize”: “NORMAL”,“thumbnailPosition”: “RIGHT_TOP”
            // When the participant changes to ActiveSpeaker from view not supporting ActiveSpeakerView,the thumbnail won't show because it's disabled hide in this stage
            // Move the thumbnail to “LEFT_TOP” and the default size is “SMALL”
            // So in this special stage ,the marginTop should be changed according to the thumbnail size
            // Only handle the active speaker view, now.
            if (_thumbnailVisible && _thumbnailPosition == ACTIVE_SPEAKER_SPECIAL_THUMBNAIL_POSITION)
            {
                // The size comparison is an exact, case-sensitive string match. For example,
                // "SMALL" is not "NORMAL", so the margin becomes 270.
                SpecialMarginTop = _thumbnailSize == "NORMAL"
                    ? ACTIVE_SPEAKER_LEFT_MARGIN_TOP_NORMAL
                    : ACTIVE_SPEAKER_LEFT_MARGIN_TOP_LARGE;
            }
            else
            {
                SpecialMarginTop = 0;
            }

            LogInfo($"End,SpecialMarginTop={SpecialMarginTop}", lti);
        }

        public void HideReactions(LogTransInfo logTransInfo)
        {
            var lti = new LogTransInfo(logTransInfo);
            LogInfo("Start", lti);
            // The stored type is reset as well, so a later UpdateReactionFeedback with the type
            // shown before the hide is not skipped by its early return.
            _currentFeedbackType = EFeedbackType.NONE;
            FeedbackType = EFeedbackType.NONE;
            FeedbackTypeForMask = EFeedbackType.NONE;
            FeelingString = string.Empty;
            LogInfo("End", lti);
        }

        public void UpdateReactionFeedback(LogTransInfo logTransInfo, EFeedbackType feedbackType)
        {
            // Repeating the current type does nothing. View and video changes still re-route it
            // through InternalUpdateReactionFeedback.
            if (_currentFeedbackType == feedbackType) return;

            var lti = new LogTransInfo(logTransInfo);
            _currentFeedbackType = feedbackType;
            InternalUpdateReactionFeedback(lti);
        }

        private void InternalUpdateReactionFeedback(LogTransInfo logTransInfo)
        {
            // In PinVideoView, ThumbnailView and SpeakerGalleryView without video, the reaction
            // goes to the mask property. In every other case it goes to FeedbackType. Exactly one
            // of the two carries the current type and the other is NONE. For example,
            // ThumbnailView with HasVideo false and a current type other than NONE sets
            // FeedbackTypeForMask to that type and FeedbackType to NONE.
            if ((ViewName == RoomsHost.Utils.Render.RenderElements.ViewType.PinVideoView ||
                ViewName == RoomsHost.Utils.Render.RenderElements.ViewType.ThumbnailView ||
                ViewName == RoomsHost.Utils.Render.RenderElements.ViewType.SpeakerGalleryView) && !HasVideo)
            {
                FeedbackTypeForMask = _currentFeedbackType;
                FeedbackType = EFeedbackType.NONE;
            }
            else
            {
                FeedbackTypeForMask = EFeedbackType.NONE;
                FeedbackType = _currentFeedbackType;
            }
            LogInfo($"FeedbackType={FeedbackType},FeedbackTypeForMask={FeedbackTypeForMask},ViewName={ViewName},HasVideo={HasVideo}", logTransInfo);
        }

        public void UpdateReactionFeeling(LogTransInfo logTransInfo, string feelingString)
        {
            var lti = new LogTransInfo(logTransInfo);
            // The feeling string is cleared on every call. When the next-gen emoji flag is on, the
            // method stops there, so any text from the caller is dropped.
            var isSupportNextGenEmoji = CommonServiceCenter.RoomsFeatureFlagService.IsSupportNextGenEmoji.Value;

            FeelingString = string.Empty;
            if (isSupportNextGenEmoji)
            {
                LogInfo($"Return,isSupportNextGenEmoji={isSupportNextGenEmoji},input={feelingString},Now={FeelingString}", lti);
                return;
            }

            // The comparison is against the value just cleared, not against the previous feeling.
            if (FeelingString.Equals(feelingString)) return;
            FeelingString = feelingString;

            LogInfo("Success,FeelingString=" + feelingString, lti);
        }
    }
}
