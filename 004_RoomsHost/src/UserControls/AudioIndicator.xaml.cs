/*
 * Shows or hides the control from its Status dependency property: Hide hides it and every other
 * value shows it. The AudioStatus enum declared here is also the value type of
 * AudioIndicatorV2.Status, which applies its own visibility rules to the same values.
 */
using System.Windows;
using System.Windows.Controls;

namespace RoomsHost.UserControls
{
    /// <summary>
    /// Interaction logic for AudioIndicator.xaml
    /// </summary>
    public partial class AudioIndicator : UserControl
    {
        /// <summary>
        /// Hide is pinned to zero and the other values follow in declaration order, so
        /// default(AudioStatus) and the registered default both mean Hide.
        /// </summary>
        public enum AudioStatus
        {
            /// <summary>
            /// 隐藏
            /// </summary>
            Hide = 0,
            /// <summary>
            /// 拨入语音-正常
            /// 主要针对拨入启用会场语音状态
            /// </summary>
            DailInNormal,
            /// <summary>
            /// 拨入语音-静音
            /// 主要针对拨入启用会场语音且关闭麦克状态
            /// </summary>
            DailInMute,
            /// <summary>
            /// 拨入语音-说话
            /// 主要针对拨入启用会场语音状态
            /// </summary>
            DailInSpeaking,
            /// <summary>
            /// 麦克风-正常
            /// 主要针对启用会场麦克且不在发言状态
            /// </summary>
            MicNormal,
            /// <summary>
            /// 麦克风-静音
            /// 主要针对关闭会场麦克状态
            /// </summary>
            MicMute,
            /// <summary>
            /// 麦克风-说话
            /// 主要针对启用会场麦克且开启发言状态
            /// </summary>
            MicSpeaking,
            /// <summary>
            /// 断开语音会场
            /// </summary>
            DisconnectAudio,
            Noaudio,
        }
        /// <summary>
        /// AffectsRender and AffectsMeasure make WPF re-measure and redraw the control on every
        /// change. The callback runs only when the value actually changes, so a control left at the
        /// default Hide never enters it.
        /// </summary>
        public static readonly DependencyProperty StatusProperty =
            DependencyProperty.Register("Status",
                                        typeof(AudioStatus),
                                        typeof(AudioIndicator),
                                        new FrameworkPropertyMetadata(AudioStatus.Hide,
                                            FrameworkPropertyMetadataOptions.AffectsRender |
                                            FrameworkPropertyMetadataOptions.AffectsMeasure,
                                            new PropertyChangedCallback((s, e) =>
                                            {
                                                if (s is AudioIndicator audioIndicator
                                                && e.NewValue is AudioStatus status)
                                                {
                                                    // Hidden rather than Collapsed keeps the control's
                                                    // layout slot, so neighbouring elements do not shift
                                                    // when the indicator toggles.
                                                    audioIndicator.Visibility = (status == AudioStatus.Hide) ? Visibility.Hidden : Visibility.Visible;
                                                }
                                            })));
        /// <summary>
        /// Bindings, styles and animations call SetValue on StatusProperty directly and skip this
        /// wrapper, so the visibility logic lives in the callback and not in this setter.
        /// </summary>
        public AudioStatus Status
        {
            get { return (AudioStatus)GetValue(StatusProperty); }
            set { SetValue(StatusProperty, value); }
        }

        public AudioIndicator()
        {
            InitializeComponent();
        }
    }
}
