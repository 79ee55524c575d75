using RoomsHost.I18N;
using static RoomsHost.Service.ServiceCenter;
using RoomsHost.Utils.Extension;
using RoomsHost.Utils.Logger;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace RoomsHost.Utils
{
    /// <summary>
    /// AudioUtil
    /// </summary>
    public static class AudioUtil
    {
        #region AudioResource

        /// <summary>Map the resource key and audio file name template.</summary>
        private static readonly Dictionary<string, string> audioResourcesMap = new()
        {
            { "JoinAfterHostAudioPath", @"Resources\Audios\JAH\{0}" },
            { "WaitingRoomAudioPath", @"Resources\Audios\WR\{0}" },
            { "RECStartAudioPath", @"Resources\Audios\RECStart\RECStart-{0}" },
            { "RECPausedAudioPath", @"Resources\Audios\RECPaused\RECPaused-{0}" },

            { "WebinarJoinAfterHostAudioPath", @"Resources\Webinar\Audio\{0}\rooms_webinar_join2.wav" },
            { "WebinarWelcomeAudioPath", @"Resources\Webinar\Audio\{0}\rooms_webinar_join1.wav" },
            { "WelcomAudioPath", $@"Resources\Brand\{BrandType.TELRARIO}\audios\WelcomeRC-{{0}}" },
            { "DeBrandWelcomAudioPath", $@"Resources\Brand\{BrandType.DEBRAND}\audios\Welcome-{{0}}" }
        };

        #endregion

        /// <summary>
        /// Audio initialize.
        /// </summary>
        public static void Init()
        {
            // Set the audio paths.
            SetCommonAudios();

            // Change the culture, update the audio paths.
            I18NManager.Culture.CultureChanged -= Culture_CultureChanged;
            // Unsubscribing first keeps repeated Init calls from attaching the handler more than
            // once, so one culture change refreshes the audio paths exactly once.
            I18NManager.Culture.CultureChanged += Culture_CultureChanged;
        }

        #region Events

        /// <summary>
        /// Only the common audios are refreshed here. The welcome audio keeps its old culture until
        /// SetMeetingWelcomeAudio is called again, because it depends on brand and webinar state
        /// that this handler does not have.
        /// </summary>
        private static void Culture_CultureChanged(object sender, CultureInfo e)
        {
            // Change the culture, update the audio paths.
            SetCommonAudios();
        }

        #endregion

        #region Private method

        /// <summary>
        /// Gets the audio relative path by template.
        /// </summary>
        /// <param name="pathTemlate">The path template.</param>
        /// <param name="audioType">The audio type.</param>
        /// <returns>System.String.</returns>
        private static string GetAudioPathByTemplate(string pathTemlate, AudioType audioType)
        {
            // The template's {0} placeholder takes the culture name. For example,
            // "Resources\Audios\RECStart\RECStart-{0}" with fr-CA gives
            // "Resources\Audios\RECStart\RECStart-fr-CA".
            Log.Instance.Info($"GetAudioPathByTemplate,Start,AudioType={audioType},audioRelativePath={pathTemlate}");

            // Get by the application culture. For example, the culture is fr-CA, use the Windows fr-CA audio file only.
            // If not existed, use the Windows en-US audio file.
            string audioOriginalPath = string.Format(pathTemlate, I18NManager.Culture.CurrentCulture);
            Log.Instance.Info($"AudioType={audioType},audioOriginalPath={audioOriginalPath}");

            // The existence check is made on the absolute path, so the fallback depends on the
            // file being on disk, not on the template being known.
            string audioPath = audioOriginalPath.GetAbsolutePath(true).Data;
            if (!audioPath.CheckExists(true).Success)
            {
                Log.Instance.Info($"AudioType={audioType},LoadAudioFileFileNotFound,audioPath={audioPath}");

                // try to get by en-US culture.
                audioOriginalPath = string.Format(pathTemlate, "en-US");
                Log.Instance.Info($"AudioType={audioType},LoadAudioFile,Use en-US Culture,audioOriginalPath={audioOriginalPath}");

                // The fallback tries only en-US. There is no neutral-culture step, so fr-CA goes
                // straight to en-US even if an "fr" file exists.
                audioPath = audioOriginalPath.GetAbsolutePath(true).Data;
                Log.Instance.Info($"AudioType={audioType},LoadAudioFile,Use en-US Culture,audioPath={audioPath}");
            }

            // If the en-US file is also missing, the path is still returned and handed on. Only an
            // error is logged.
            if (!audioPath.CheckExists(true).Success)
            {
                Log.Instance.Error($"AudioType={audioType},FileNotFound,audioPath={audioPath}");
            }

            // The limit of default meeting audio path length in MediaController is 255.
            if (audioPath.Length >= 255)
            {
                // The path is not shortened or rejected here. Over the limit, only a warning is
                // logged and the full path is still passed on.
                Log.Instance.Warn($"AudioType={audioType},Length>=255,audioPath={audioPath}");
            }

            Log.Instance.Info("GetAudioPathByTemplate,End");

            return audioPath;
        }

        /// <summary>
        /// Sets the audio path.
        /// </summary>
        /// <param name="resourceKey">The resource key.</param>
        /// <param name="audioType">The audio type.</param>
        /// <param name="callerMemberName">Name of the caller member.</param>
        private static void SetAudioPath(string resourceKey, AudioType audioType, [CallerMemberName] string callerMemberName = "Unknow")
        {
            Log.Instance.Info($"{callerMemberName},Start,resourceKey={resourceKey},AudioType={audioType}");

            string audioRelativePath = null;
            // An unknown key, including string.Empty, leaves audioRelativePath null and makes the
            // method return without touching the current tone.
            if (audioResourcesMap.TryGetValue(resourceKey, out string audioRelativePathByResource))
            {
                audioRelativePath = audioRelativePathByResource;
            }

            if (audioRelativePath == null)
            {
                Log.Instance.Error("audioRelativePath=null");
                return;
            }

            // The culture is read at this moment, so the path follows whatever I18NManager holds
            // when this runs.
            string currentAudioPath = GetAudioPathByTemplate(audioRelativePath, audioType);
            RoomsApplication.Instance.SetMeetingTonesPath(currentAudioPath, audioType);

            Log.Instance.Info(callerMemberName + ",End,audioPath=" + currentAudioPath);
        }

        #endregion

        #region Public method

        /// <summary>
        /// Sets the common audios.
        /// </summary>
        public static void SetCommonAudios()
        {
            // These four do not depend on brand or webinar state, so a culture change can reapply
            // them with their default (non-webinar) arguments.
            SetJoinAfterHostAudio();
            SetWaitingRoomAudio();
            SetRECStartAudio();
            SetRECStopAudioAudio();
        }

        /// <summary>
        /// Sets the meeting welcome audio.
        /// </summary>
        /// <param name="logTransInfo">The log trans information.</param>
        /// <param name="isWebinar">if set to <c>true</c> [is webinar].</param>
        public static void SetMeetingWelcomeAudio(LogTransInfo logTransInfo, bool isWebinar = false)
        {
            LogTransInfo myLogTransInfo = new(logTransInfo);

            Log.Instance.Info("Start", myLogTransInfo);

            // Webinar is checked first and overrides brand. The brand check picks WelcomAudioPath
            // only for non-webinar meetings, and DeBrandWelcomAudioPath is used otherwise.
            bool isRCbrand = DynamicBrandService.CheckMeetingBrandIsRc();

            string resourceKey = "DeBrandWelcomAudioPath";
            if (isWebinar)
            {
                resourceKey = "WebinarWelcomeAudioPath";
            }
            else if (isRCbrand)
            {
                resourceKey = "WelcomAudioPath";
            }

            // All three welcome variants feed the same WELCOME_TO_RCM tone slot.
            SetAudioPath(resourceKey, AudioType.WELCOME_TO_RCM);

            Log.Instance.Info("End", myLogTransInfo);
        }

        /// <summary>
        /// Set the jah audio.
        /// </summary>
        public static void SetJoinAfterHostAudio(bool isWebinar = false)
        {
            SetAudioPath(isWebinar ? "WebinarJoinAfterHostAudioPath" : "JoinAfterHostAudioPath", AudioType.JOIN_AFTER_HOST);
        }

        /// <summary>
        /// Sets the wr audio.
        /// </summary>
        public static void SetWaitingRoomAudio(bool isWebinar = false)
        {
            // For a webinar the empty key matches no map entry, so SetAudioPath logs an error and
            // leaves the waiting-room tone unchanged.
            SetAudioPath(isWebinar ? string.Empty : "WaitingRoomAudioPath", AudioType.WAITING_ROOM);
        }

        /// <summary>
        /// Set the rec start audio.
        /// </summary>
        public static void SetRECStartAudio()
        {
            SetAudioPath("RECStartAudioPath", AudioType.RECORDING_STARTED);
        }

        /// <summary>
        /// Set the rec paused audio.
        /// </summary>
        public static void SetRECStopAudioAudio()
        {
            SetAudioPath("RECPausedAudioPath", AudioType.RECORDING_PAUSED);
        }

        #endregion

    }
}
