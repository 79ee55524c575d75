using CommunityToolkit.Mvvm.Messaging;
using RoomsHost.Common.Enums;
using RoomsHost.Common.Services;
using RoomsHost.Event;
using RoomsHost.UserControls.Base;
using RoomsHost.Utils;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.Render.RenderElements;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using RoomsHost.Common.Extensions;
using RoomsHost.ViewModels.Meeting;

namespace RoomsHost.UserControls
{
    /// <summary>
    ///     Reactions user control
    /// </summary>
    public partial class ReactionsControl : RoomsUserControlBase
    {
        public static readonly DependencyProperty ParticipantNameProperty =
            DependencyProperty.Register("ParticipantName", typeof(string), typeof(ReactionsControl), new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty ViewNameProperty =
            DependencyProperty.Register("ViewName", typeof(ViewType), typeof(ReactionsControl), new PropertyMetadata(ViewType.SpeakerView, (oo, ee) =>
            {
                var control = oo as ReactionsControl;
                control?.UpdateSize();
            }));

        public static readonly DependencyProperty SpecialMarginTopProperty = DependencyProperty.Register("SpecialMarginTop", typeof(int), typeof(ReactionsControl), new PropertyMetadata(0, (oo, ee) =>
        {
            var control = oo as ReactionsControl;
            control?.UpdateSize();
        }));

        public static readonly DependencyProperty ReactionsSizeProperty = DependencyProperty.Register("ReactionsSize", typeof(ReactionsSizeType), typeof(ReactionsControl), new PropertyMetadata(ReactionsSizeType.Middle, (oo, ee) =>
        {
            var control = oo as ReactionsControl;
            control?.UpdateSize();
        }));

        public static readonly DependencyProperty FeedbackTypeProperty = DependencyProperty.Register("FeedbackType", typeof(EFeedbackType), typeof(ReactionsControl), new PropertyMetadata(EFeedbackType.None, (oo, ee) =>
        {
            if (oo is ReactionsControl control
                && ee.NewValue is EFeedbackType newV
                && ee.OldValue is EFeedbackType oldV)
            {
                if (newV != EFeedbackType.None && oldV != EFeedbackType.None)
                {
                    control.UpdateSize();
                    control.ShowFeedback(newV);
                }
                else if (newV != EFeedbackType.None && oldV == EFeedbackType.None)
                {
                    control.MoveFeelingToBottom();
                }
                else if (newV == EFeedbackType.None && oldV != EFeedbackType.None)
                {
                    control.HideFeedback();
                }
                else
                {
                    Log.Instance.Info($"{control.KeyWord} Should not has this case. FeedbackType.");
                }

                control._lastFeedback = newV;
            }
        }));

        public static readonly DependencyProperty FeelingStringProperty = DependencyProperty.Register("FeelingString", typeof(string), typeof(ReactionsControl), new PropertyMetadata(string.Empty, (oo, ee) =>
        {
            if (oo is ReactionsControl control
                && ee.NewValue is string newV
                && ee.OldValue is string oldV)
            {
                if (!string.IsNullOrEmpty(newV) && string.IsNullOrEmpty(oldV))
                {
                    control.UpdateSize();
                    control.ShowFeeling(newV);
                }
                else if (string.IsNullOrEmpty(newV) && !string.IsNullOrEmpty(oldV))
                {
                    control.HideFeeling();
                }
                else if (!string.IsNullOrEmpty(newV) && !string.IsNullOrEmpty(oldV))
                {
                    control.ShowFeeling(newV);
                }
                else
                {
                    Log.Instance.Info($"{control.KeyWord} Should not has this case. FeelingType.");
                }

                control._lastFeeling = newV;
            }
        }));

        /// <summary>
        ///     SIZE_MINIMUM
        /// </summary>
        public const int SIZE_MINIMUM = 36;

        /// <summary>
        ///     SIZE_SMALL
        /// </summary>
        public const int SIZE_SMALL = 48;

        /// <summary>
        ///     SIZE_MIDDLE
        /// </summary>
        public const int SIZE_MIDDLE = 72;

        /// <summary>
        ///     SIZE_LARGE
        /// </summary>
        public const int SIZE_LARGE = 96;

        /// <summary>
        ///     SIZE_MAX
        /// </summary>
        public const int SIZE_MAX = 228;

        /// <summary>
        ///     EMOJI_MINIMUM_FONT_SIZE
        /// </summary>
        public const int EMOJI_MINIMUM_FONT_SIZE = 24;

        /// <summary>
        ///     EMOJI_SMALL_FONT_SIZE
        /// </summary>
        public const int EMOJI_SMALL_FONT_SIZE = 32;

        /// <summary>
        ///     EMOJI_MIDDLE_FONT_SIZE
        /// </summary>
        public const int EMOJI_MIDDLE_FONT_SIZE = 48;

        /// <summary>
        ///     EMOJI_LARGE_FONT_SIZE
        /// </summary>
        public const int EMOJI_LARGE_FONT_SIZE = 72;

        /// <summary>
        ///     EMOJI_MAX_FONT_SIZE
        /// </summary>
        public const int EMOJI_MAX_FONT_SIZE = 126;

        /// <summary>
        ///     VIDEO_MARGIN_LEFT
        /// </summary>
        public const int VIDEO_MARGIN_LEFT = 15;

        /// <summary>
        ///     VIDEO_MARGIN_TOP
        /// </summary>
        public const int VIDEO_MARGIN_TOP = 35;

        /// <summary>
        ///     VIDEO_MARGIN_TOP_V2 (will add MeetingInfoIndicatorV2TopIndicatorMargin.Top)
        /// </summary>
        public const int VIDEO_MARGIN_TOP_V2 = 38;

        /// <summary>
        ///     THUMBNAIL_MARGIN_LEFT
        /// </summary>
        public const int THUMBNAIL_MARGIN_LEFT = 5;

        /// <summary>
        ///     THUMBNAIL_MARGIN_TOP
        /// </summary>
        public const int THUMBNAIL_MARGIN_TOP = 5;

        /// <summary>
        ///     DURATION_MOVE_TO_BOTTOM
        /// </summary>
        private const double DURATION_MOVE_TO_BOTTOM = 330;

        /// <summary>
        ///     DURATION_MOVE_TO_TOP
        /// </summary>
        private const double DURATION_MOVE_TO_TOP = 650;

        /// <summary>
        ///     DURATION_MOVE_TO_TOP_STEP1
        /// </summary>
        private const double DURATION_MOVE_TO_TOP_STEP1 = 500;

        /// <summary>
        ///     HIDE_FEEDBACK_STORYBOARD_NAME
        /// </summary>
        private const string HIDE_FEEDBACK_STORYBOARD_NAME = "feedbackHideStoryboard";

        /// <summary>
        ///     HIDE_FEELING_STORYBOARD_NAME
        /// </summary>
        private const string HIDE_FEELING_STORYBOARD_NAME = "feelingHideStoryboard";

        /// <summary>
        ///     _hideFeedbackStoryboard
        /// </summary>
        private Storyboard _hideFeedbackStoryboard;

        /// <summary>
        ///     _hideFeelingStoryboard
        /// </summary>
        private Storyboard _hideFeelingStoryboard;

        /// <summary>
        ///     _moveFeelingToTopStoryboard
        /// </summary>
        private Storyboard _moveFeelingToTopStoryboard;

        /// <summary>
        ///     _moveFeelingToBottomStoryboard
        /// </summary>
        private Storyboard _moveFeelingToBottomStoryboard;

        /// <summary>
        ///     Gets or sets the reactions size
        /// </summary>
        public ReactionsSizeType ReactionsSize
        {
            get => (ReactionsSizeType)GetValue(ReactionsSizeProperty);
            set => SetValue(ReactionsSizeProperty, value);
        }

        /// <summary>
        ///     Gets or sets the feedback type
        /// </summary>
        public EFeedbackType FeedbackType
        {
            get => (EFeedbackType)GetValue(FeedbackTypeProperty);
            set => SetValue(FeedbackTypeProperty, value);
        }

        /// <summary>
        ///     Gets or sets the feeling type
        /// </summary>
        public string FeelingString
        {
            get => (string)GetValue(FeelingStringProperty);
            set => SetValue(FeelingStringProperty, value);
        }

        /// <summary>
        ///     Gets or sets the view name
        /// </summary>
        public ViewType ViewName
        {
            get => (ViewType)GetValue(ViewNameProperty);
            set => SetValue(ViewNameProperty, value);
        }

        /// <summary>
        ///     Gets or sets the special margin top
        /// </summary>
        public int SpecialMarginTop
        {
            get => (int)GetValue(SpecialMarginTopProperty);
            set => SetValue(SpecialMarginTopProperty, value);
        }

        public string ParticipantName
        {
            get => (string)GetValue(ParticipantNameProperty);
            set => SetValue(ParticipantNameProperty, value);
        }


        public override string KeyWord => $"{TypeName}<{HashCode}-{DataContext?.GetHashCode() ?? 0}>|{ViewName}|{ParticipantName.SensitiveDesensitization()}|{ReactionsSize}|{FeedbackType}|{FeelingString}";

        private int _emojiFontSize = EMOJI_MIDDLE_FONT_SIZE;
        private int _iconSize = SIZE_MIDDLE;
        private double _marginTop = VIDEO_MARGIN_TOP;
        private double _marginLeft = VIDEO_MARGIN_LEFT;
        private string _lastFeeling = string.Empty;
        private EFeedbackType _lastFeedback = EFeedbackType.None;
        
        public ReactionsControl()
        {
            InitializeComponent();
            Canvas.SetTop(feedback, 0);
            Canvas.SetLeft(feedback, 0);
            Canvas.SetTop(feeling, 0);
            Canvas.SetLeft(feeling, 0);

            DataContextChanged += (oo, ee) =>
            {
                LogInfo($"dataContext changed.,DataContext={DataContext?.GetType().Name}<{DataContext?.GetHashCode() ?? 0}>");
                if (ee.NewValue is ReactionsViewModel r && ee.OldValue is ReactionsViewModel)
                {
                    ReplayAnimation(r.FeedbackType, r.FeelingString);
                    LogInfo($"dataContext changed,SpecialMarginTop={SpecialMarginTop},FeedbackType={r.FeedbackType},FeelingString={r.FeelingString}");
                }
            };

            Loaded += (oo, ee) =>
            {
                LogInfo("loaded.");
                RoomsEventManager.AddHandler(this, RoomsEventType.CcConfigUpdated, OnCcSettingsUpdated);
            };
            Unloaded += (oo, ee) =>
            {
                LogInfo("unloaded.");
                RoomsEventManager.RemoveHandler(this);
            };
        }

        /// <summary>
        ///     ReplayAnimation
        /// </summary>
        public void ReplayAnimation(EFeedbackType feedbackType, string feelingType)
        {
            LogInfo($"ReplayAnimation. {nameof(feedbackType)}:{feedbackType}, {nameof(feelingType)}:{feelingType}.");
            ShowFeedback(feedbackType);
            ShowFeeling(feelingType);
            UpdateSize();
            LogInfo("ReplayAnimation. end!");
        }

        /// <summary>
        ///     UpdateReactionsSize. Lower frequency than UpdateSize() and reduce the restart Animation
        /// </summary>
        public void RefreshReactionsSize()
        {
            if (FeedbackType == EFeedbackType.None &&
                string.IsNullOrEmpty(FeelingString))
            {
                return;
            }
            UpdateSize();
            LogInfo("refresh size.");
        }

        private void OnCcSettingsUpdated(object recipient, RoomsEvent e)
        {
            LogTransInfo tran = new();
            LogInfo($"Start, ShowPinnedCc: {RoomsApplication.Instance.ShowPinnedCc}", tran);
            RefreshReactionsSize();
            LogInfo("End", tran);
        }

        /// <summary>
        ///     UpdateSize
        /// </summary>
        private void UpdateSize()
        {
            _iconSize = SIZE_MIDDLE;
            _emojiFontSize = EMOJI_MIDDLE_FONT_SIZE;
            switch (ReactionsSize)
            {
                case ReactionsSizeType.Minimum:
                    _iconSize = SIZE_MINIMUM;
                    _emojiFontSize = EMOJI_MINIMUM_FONT_SIZE;
                    _marginLeft = THUMBNAIL_MARGIN_LEFT;
                    _marginTop = THUMBNAIL_MARGIN_TOP;
                    break;

                case ReactionsSizeType.Small:
                    _iconSize = SIZE_SMALL;
                    _emojiFontSize = EMOJI_SMALL_FONT_SIZE;
                    _marginLeft = THUMBNAIL_MARGIN_LEFT;
                    _marginTop = THUMBNAIL_MARGIN_TOP;
                    if (ViewName == ViewType.SpeakerView)
                    {
                        if (RoomsApplication.Instance.ShowPinnedCc)
                        {
                            _marginTop = 5;
                        }
                        else
                        {
                            _marginTop = VIDEO_MARGIN_TOP;
                        }
                    }
                    break;

                case ReactionsSizeType.Middle:
                    _iconSize = SIZE_MIDDLE;
                    _emojiFontSize = EMOJI_MIDDLE_FONT_SIZE;
                    _marginLeft = VIDEO_MARGIN_LEFT;
                    _marginTop = VIDEO_MARGIN_TOP;
                    if (ViewName == ViewType.SpeakerView && RoomsApplication.Instance.ShowPinnedCc)
                    {
                        _marginTop = 5;
                    }
                    break;

                case ReactionsSizeType.Large:
                    _iconSize = SIZE_LARGE;
                    _emojiFontSize = EMOJI_LARGE_FONT_SIZE;
                    _marginLeft = VIDEO_MARGIN_LEFT;
                    _marginTop = VIDEO_MARGIN_TOP;
                    break;

                case ReactionsSizeType.Max:
                    _iconSize = SIZE_MAX;
                    _emojiFontSize = EMOJI_MAX_FONT_SIZE;
                    _marginLeft = VIDEO_MARGIN_LEFT;
                    _marginTop = VIDEO_MARGIN_TOP;
                    break;

                default:
                    _iconSize = 0;
                    _emojiFontSize = 1;
                    _marginLeft = 0;
                    _marginTop = 0;
                    break;
            }
            // In new Hub V2 full-view,the Indicators are also shown in the top-left corner. We need to adjust the top margin of the Reactions
            var isAudioStateImprovementEnabled = CommonServiceCenter.RoomsFeatureFlagService.IsEnableAudioStateImprovement.Value;
            var useV2FullScreenVideoMargin = isAudioStateImprovementEnabled && (ViewName == ViewType.FullScreenVideo || ViewName == ViewType.FullscreenVideoNoThumbnail);
            LogInfo($"{nameof(isAudioStateImprovementEnabled)}:{isAudioStateImprovementEnabled},{nameof(ViewName)}:{ViewName},{nameof(useV2FullScreenVideoMargin)}:{useV2FullScreenVideoMargin}");
            if (useV2FullScreenVideoMargin)
            {
                _marginTop = VIDEO_MARGIN_TOP_V2 + GetV2TopIndicatorInset();
            }
            else if (!isAudioStateImprovementEnabled && CommonServiceCenter.FeatureCompatibleService.IsSupportNextGenEmoji.Value && FeedbackType == EFeedbackType.Raise)
            {
                _marginTop = 0;
            }

            UpdateControlSize();
            UpdateFeelingMarginTop();
            UpdateMargin();

            if (FeedbackType == EFeedbackType.None)
            {
                feedback.Visibility = Visibility.Hidden;
            }

            if (string.IsNullOrEmpty(FeelingString))
            {
                feeling.Visibility = Visibility.Hidden;
            }

            LogInfo($"end. Feedback:{FeedbackType},Feeling:{FeelingString};" +
                    $"ReactionsSize:{ReactionsSize},_iconSize:{_iconSize},_emojiFontSize:{_emojiFontSize}_marginLeft:{_marginLeft},_marginTop:{_marginTop}, SpecialMarginTop:{SpecialMarginTop}");
        }





        /// <summary>
        /// Gets the auto height of MeetingInfoIndicatorV2TopIndicatorMargin top.
        /// </summary>
        private double GetV2TopIndicatorInset()
        {
            var resource = TryFindResource("MeetingInfoIndicatorV2TopIndicatorMargin");
            if (resource is Thickness margin)
            {
                return margin.Top;
            }
            LogError("GetV2TopIndicatorInset,MissingOrInvalidResource,ResourceKey=MeetingInfoIndicatorV2TopIndicatorMargin");
            return 0;
        }

        /// <summary>
        ///     UpdateControlSize
        /// </summary>
        private void UpdateControlSize()
        {
            feedback.Width = _iconSize;
            feedback.Height = _iconSize;
            feeling.Width = _emojiFontSize;
            feeling.Height = _emojiFontSize;
        }

        /// <summary>
        ///     UpdateFeelingMarginTop
        /// </summary>
        private void UpdateFeelingMarginTop()
        {
            feeling.BeginAnimation(Canvas.TopProperty, null);
            if (FeedbackType != EFeedbackType.None)
            {
                Canvas.SetTop(feeling, _iconSize);
            }
            else
            {
                Canvas.SetTop(feeling, 0);
            }
        }

        private void UpdateMargin()
        {
            if (SpecialMarginTop != 0)
            {
                canvas.Margin = new Thickness(_marginLeft, SpecialMarginTop, 0, 0);
                LogInfo($"{nameof(SpecialMarginTop)}:{SpecialMarginTop}");
            }
            else
            {
                canvas.Margin = new Thickness(_marginLeft, _marginTop, 0, 0);
            }
        }

        /// <summary>
        ///     ShowFeedback
        /// </summary>
        private void ShowFeedback(EFeedbackType feedbackType)
        {
            #region Filter animation
			#if DEBUG
            LogInfo("Show feedback animation.");
			#endif
            if (feedbackType == EFeedbackType.None)
            {
                LogInfo($"Show feedback no need do animation!");
                return;
            }
            feedbackRotateTransform.BeginAnimation(RotateTransform.AngleProperty, null);
            feedbackRotateTransform.Angle = 0;
            if (IsHideStoryboardExited(ref _hideFeedbackStoryboard, HIDE_FEEDBACK_STORYBOARD_NAME))
            {
                _hideFeedbackStoryboard.Stop();
                LogInfo("stop hide feedback animation!");
            }
            if (feedback.Visibility != Visibility.Visible)
            {
                feedback.Visibility = Visibility.Visible;
            }

            #endregion

            if (feedbackType == EFeedbackType.Raised)
            {
                //已经举手时，显示的图片是外白内黄，且有闪亮动画，需要单独动画实现。
                if (Resources["feedbackShowupWithRotateStoryboard"] is Storyboard showupWithRotateSb)
                {
                    showupWithRotateSb.Begin();
                    Log.Instance.Debug($"[Reactions123]<{GetHashCode()}> show feedback 1");
                }
            }
            else
            {
                if (Resources["feedbackShowupStoryboard"] is Storyboard showupWithoutAnimationSb)
                {
                    showupWithoutAnimationSb.Begin();
                    Log.Instance.Debug($"[Reactions123]<{GetHashCode()}> show feedback 2");
                }
            }
        }

        /// <summary>
        ///     HideFeedback
        /// </summary>
        private void HideFeedback()
        {
            if (IsHideStoryboardExited(ref _hideFeedbackStoryboard, HIDE_FEEDBACK_STORYBOARD_NAME))
            {
                _hideFeedbackStoryboard.Begin();
                Log.Instance.Debug($"[Reactions123]<{GetHashCode()}> begin hide feedback, storyborad:{_hideFeedbackStoryboard.GetHashCode()}");
            }
        }

        /// <summary>
        ///     ShowFeeling
        /// </summary>
        private void ShowFeeling(string feeingType)
        {
            #region filter animation

			#if DEBUG
            LogInfo("Show feeling animation.");
			#endif

            if (feeling.Visibility != Visibility.Visible)
            {
                feeling.Visibility = Visibility.Visible;
            }

            if (IsHideStoryboardExited(ref _hideFeelingStoryboard, HIDE_FEELING_STORYBOARD_NAME))
            {
                _hideFeelingStoryboard.Stop();
                LogInfo("stop hide feedback animation!");
            }

            #endregion

            if (feeingType.Equals("👍\uFE0F"))
            {
                if (Resources["feelingShowupWithRotateStoryboard"] is Storyboard showupWithRotateSb)
                {
                    showupWithRotateSb.Completed += (oo, ee) =>
                    {
                    };
                    showupWithRotateSb.Begin();
                }
            }
            else
            {
                if (Resources["feelingShowupStoryboard"] is Storyboard showupWithoutAnimationSb)
                {
                    showupWithoutAnimationSb.Begin();
                }
            }

            LogInfo("Show feeling with animation.");
        }

        /// <summary>
        ///     HideFeeling
        /// </summary>
        private void HideFeeling()
        {
            if (IsHideStoryboardExited(ref _hideFeelingStoryboard, HIDE_FEELING_STORYBOARD_NAME))
            {
                _hideFeelingStoryboard.Begin();
                Log.Instance.Debug($"begin hide feeling, storyborad:{_hideFeelingStoryboard.GetHashCode()}");
            }
            LogInfo("Hide feeling animation.");
        }

        /// <summary>
        ///     IsHideStoryboardExited
        /// </summary>
        /// <param name="storyboard">storyboard</param>
        /// <param name="resourceName">resourceName</param>
        /// <returns>exit</returns>
        private bool IsHideStoryboardExited(ref Storyboard storyboard, string resourceName)
        {
            if (storyboard == null)
            {
                if (Resources[resourceName] is Storyboard tmpSb)
                {
                    tmpSb.Name = resourceName;
                    storyboard = tmpSb;
                    storyboard.Completed -= HideStoryboard_Completed;
                    storyboard.Completed += HideStoryboard_Completed;
                    return true;
                }
                LogInfo($"{resourceName} hide storyboard is null!");
                return false;
            }
            return true;
        }

        private void HideStoryboard_Completed(object sender, EventArgs e)
        {
            if (sender is ClockGroup group && group.Timeline is Storyboard storyboard)
            {
                if (storyboard.Name == HIDE_FEEDBACK_STORYBOARD_NAME)
                {
                    if (FeedbackType != EFeedbackType.None)
                    {
                        LogInfo($"Return,feedbackType={FeedbackType}");
                        return;
                    }
                    feedback.Visibility = Visibility.Hidden;
                    MoveFeelingToTop();
                    Log.Instance.Debug($"[Reactions123]<{GetHashCode()}> hide feedback Completed, feelingType:{FeelingString}");
                }
                else if (storyboard.Name == HIDE_FEELING_STORYBOARD_NAME)
                {
                    feeling.Visibility = Visibility.Hidden;
                    Log.Instance.Debug($"[Reactions123]<{GetHashCode()}> hide {storyboard.Name} Completed");
                }
            }
        }


        private void MoveFeelingToTop()
        {
            if (string.IsNullOrEmpty(FeelingString) || FeedbackType != EFeedbackType.None)
            {
                LogInfo("No need Move Feeling to top.");
                return;
            }
            LogInfo("Move Feeling to top start.");
            var animation = new DoubleAnimationUsingKeyFrames
            {
                Duration = TimeSpan.FromMilliseconds(DURATION_MOVE_TO_TOP),
            };
            var firstFrame = new EasingDoubleKeyFrame(_iconSize, KeyTime.FromTimeSpan(TimeSpan.Zero))
            {
#if DEBUG
                Value = _iconSize,
                KeyTime = KeyTime.FromTimeSpan(TimeSpan.Zero),
#else
        Value = _iconSize,
        KeyTime = KeyTime.FromTimeSpan(TimeSpan.Zero),
#endif
            };
            var secondFrame = new EasingDoubleKeyFrame(-12, KeyTime.FromTimeSpan(TimeSpan.FromMilliseconds(DURATION_MOVE_TO_TOP_STEP1)))
            {
#if DEBUG
                Value = -12,
                KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromMilliseconds(DURATION_MOVE_TO_TOP_STEP1)),
#else
        Value = -12,
        KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromMilliseconds(DURATION_MOVE_TO_TOP_STEP1)),
#endif
            };
            var thirdFrame = new EasingDoubleKeyFrame(0, KeyTime.FromTimeSpan(TimeSpan.FromMilliseconds(DURATION_MOVE_TO_TOP)))
            {
#if DEBUG
                Value = 0,
                KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromMilliseconds(DURATION_MOVE_TO_TOP)),
#else
        Value = 0,
        KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromMilliseconds(DURATION_MOVE_TO_TOP)),
#endif
            };
            animation.KeyFrames.Add(firstFrame);
            animation.KeyFrames.Add(secondFrame);
            animation.KeyFrames.Add(thirdFrame);
            Storyboard.SetTarget(animation, feeling);
            Storyboard.SetTargetProperty(animation, new PropertyPath(Canvas.TopProperty));

            if (_moveFeelingToTopStoryboard == null)
            {
                _moveFeelingToTopStoryboard = new Storyboard();
                _moveFeelingToTopStoryboard.Completed -= MoveFeelingToTop_Completed;
                _moveFeelingToTopStoryboard.Completed += MoveFeelingToTop_Completed;
            }
            _moveFeelingToTopStoryboard.Children.Clear();
            _moveFeelingToTopStoryboard.Children.Add(animation);

            _moveFeelingToTopStoryboard.Begin();
            LogInfo("Move Feeling to top end.");
        }

        private void MoveFeelingToTop_Completed(object sender, EventArgs e)
        {
            LogInfo("Move Feeling to top completed.");
        }


        private void MoveFeelingToBottom()
        {
            LogInfo("Move Feeling to bottom start.");
            if (FeedbackType >= EFeedbackType.FeelingThumbsUp ||
                string.IsNullOrEmpty(FeelingString) ||
                Canvas.GetTop(feeling).Equals(
            _iconSize))
            {
                UpdateSize();
                ShowFeedback(FeedbackType);
                LogInfo("No need Move Feeling to bottom. feeling top maybe correct");
                return;
            }

            var animation = new DoubleAnimationUsingKeyFrames
            {
                Duration = TimeSpan.FromMilliseconds(DURATION_MOVE_TO_BOTTOM),
            };
            var firstFrame = new EasingDoubleKeyFrame(0, KeyTime.FromPercent(0))
            {
#if DEBUG
                Value = 0,
                KeyTime = KeyTime.FromPercent(0),
#else
        Value = 0,
        KeyTime = KeyTime.FromPercent(0),
#endif
            };
            var secondFrame = new EasingDoubleKeyFrame(_iconSize, KeyTime.FromPercent(1))
            {
#if DEBUG
                Value = _iconSize,
                KeyTime = KeyTime.FromPercent(1),
#else
        Value = _iconSize,
        KeyTime = KeyTime.FromPercent(1),
#endif
            };
            animation.KeyFrames.Add(firstFrame);
            animation.KeyFrames.Add(secondFrame);
            Storyboard.SetTarget(animation, feeling);
            Storyboard.SetTargetProperty(animation, new PropertyPath(Canvas.TopProperty));

            if (_moveFeelingToBottomStoryboard == null)
            {
                _moveFeelingToBottomStoryboard = new Storyboard();
                _moveFeelingToBottomStoryboard.Completed -= MoveFeelingToBottom_Completed;
                _moveFeelingToBottomStoryboard.Completed += MoveFeelingToBottom_Completed;
            }
            _moveFeelingToBottomStoryboard.Children.Clear();
            _moveFeelingToBottomStoryboard.Children.Add(animation);

            _moveFeelingToBottomStoryboard.Begin();
            LogInfo("Move Feeling to bottom end.");
        }

        private void MoveFeelingToBottom_Completed(object sender, EventArgs e)
        {
            LogInfo("Move Feeling to bottom complete and to show feedback start.");
            ShowFeedback(FeedbackType);
            if (sender is Storyboard storyboard)
            {
                storyboard.Stop();
            }
            LogInfo("Move Feeling to bottom complete and to show feedback end.");
        }
    }
}
