/*
 * Shows an audio icon from the shared AudioIndicator.AudioStatus values. Construction and every
 * Status change go through UpdateVisualState, which derives two outputs: IsSpeakingIndicatorActive
 * and Visibility. Unlike AudioIndicator, the plain DailInNormal and MicNormal states stay hidden.
 * Only the mute, disconnect and speaking states make the control visible, and only the speaking
 * states turn on the speaking flag.
 */
using System.Windows;
using System.Windows.Controls;

namespace RoomsHost.UserControls
{
    /// <summary>
    /// Interaction logic for AudioIndicatorV2.xaml
    /// 用于展示音频的icon
    /// </summary>
    public partial class AudioIndicatorV2 : UserControl
    {
        /// <summary>
        /// The property is registered as a normal read-write dependency property, but its CLR
        /// setter is private. This class writes it only in UpdateVisualState, so markup can read or
        /// bind to it as a derived flag.
        /// </summary>
        public static readonly DependencyProperty IsSpeakingIndicatorActiveProperty =
            DependencyProperty.Register("IsSpeakingIndicatorActive",
                                        typeof(bool),
                                        typeof(AudioIndicatorV2),
                                        new PropertyMetadata(false));

        public static readonly DependencyProperty StatusProperty =
            DependencyProperty.Register("Status",
                                        typeof(AudioIndicator.AudioStatus),
                                        typeof(AudioIndicatorV2),
                                        new FrameworkPropertyMetadata(AudioIndicator.AudioStatus.Hide,
                                            FrameworkPropertyMetadataOptions.AffectsRender |
                                            FrameworkPropertyMetadataOptions.AffectsMeasure,
                                            new PropertyChangedCallback((s, e) =>
                                            {
                                                if (s is AudioIndicatorV2 audioIndicator
                                                && e.NewValue is AudioIndicator.AudioStatus status)
                                                {
                                                    audioIndicator.UpdateVisualState(status);
                                                }
                                            })));

        public bool IsSpeakingIndicatorActive
        {
            get { return (bool)GetValue(IsSpeakingIndicatorActiveProperty); }
            private set { SetValue(IsSpeakingIndicatorActiveProperty, value); }
        }

        public AudioIndicator.AudioStatus Status
        {
            get { return (AudioIndicator.AudioStatus)GetValue(StatusProperty); }
            set { SetValue(StatusProperty, value); }
        }

        public AudioIndicatorV2()
        {
            InitializeComponent();
            // The change callback does not fire for the default Hide, so this call sets the
            // starting state explicitly: Hide gives IsSpeakingIndicatorActive false and
            // Visibility.Hidden.
            UpdateVisualState(Status);
        }

        /// <summary>
        /// The control is visible for DailInMute, MicMute and DisconnectAudio, and for the two
        /// speaking states through IsSpeakingStatus. Hide, DailInNormal, MicNormal, Noaudio and any
        /// undefined numeric value return false.
        /// </summary>
        private static bool IsVisibleStatus(AudioIndicator.AudioStatus audioStatus)
        {
            switch (audioStatus)
            {
                case AudioIndicator.AudioStatus.DailInMute:
                case AudioIndicator.AudioStatus.MicMute:
                case AudioIndicator.AudioStatus.DisconnectAudio:
                    return true;
            }

            return IsSpeakingStatus(audioStatus);
        }

        private static bool IsSpeakingStatus(AudioIndicator.AudioStatus audioStatus)
        {
            return audioStatus == AudioIndicator.AudioStatus.DailInSpeaking
                || audioStatus == AudioIndicator.AudioStatus.MicSpeaking;
        }

        /// <summary>
        /// For example, MicSpeaking gives a true speaking flag and Visible. MicMute gives false and
        /// Visible. MicNormal gives false and Hidden.
        /// </summary>
        private void UpdateVisualState(AudioIndicator.AudioStatus audioStatus)
        {
            var isSpeakingActive = IsSpeakingStatus(audioStatus);
            IsSpeakingIndicatorActive = isSpeakingActive;
            Visibility = IsVisibleStatus(audioStatus) ? Visibility.Visible : Visibility.Hidden;
        }
    }
}
