using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DranoNex;
using RoomsHost.I18N;
using RoomsHost.Views.Bases;

namespace RoomsHost.UserControls.Home
{
    /// <summary>
    /// The home page shown instead of the meeting info when joining a webinar failed: the message
    /// of the webinar error, in the current language.
    /// </summary>
    public class WebinarErrorPageView : RoomsUserControl
    {
        /// <summary>
        /// Several errors share one message. A code with no entry here gets an empty page and is
        /// turned into None by ConvertEHomeviewWebinarError, so a new error page needs its entry
        /// here.
        /// </summary>
        private static readonly Dictionary<EHomeviewWebinarError, I18NKeys> s_messages = new()
        {
            [EHomeviewWebinarError.WEBINAR_ERROR_INVALID_URL] = I18NKeys.WebinarInvalidUrl,
            [EHomeviewWebinarError.WEBINAR_ERROR_ENDED] = I18NKeys.WebinarIsEnded,
            [EHomeviewWebinarError.WEBINAR_ERROR_RESTRICT] = I18NKeys.WebinarIsRestricted,
            [EHomeviewWebinarError.WEBINAR_ERROR_CAPACITY_FULL] = I18NKeys.WebinarAttendeeMeetingFull,
            [EHomeviewWebinarError.WEBINAR_ERROR_SERVER_ERROR] = I18NKeys.WebinarCanNotJoin,
            [EHomeviewWebinarError.WEBINAR_ERROR_HOST_LOCK_WEBINAR] = I18NKeys.WebinarLockedByHost,
            [EHomeviewWebinarError.WEBINAR_ERROR_ROLE_NOT_SUPPORT] = I18NKeys.WebinarCanNotJoin,
            [EHomeviewWebinarError.WEBINAR_ERROR_EMAIL_NOT_MATCH] = I18NKeys.WebinarAskHostForInvite,
            [EHomeviewWebinarError.WEBINAR_ERROR_ATTENDEE_NEED_SIGN_IN] = I18NKeys.WebinarAskHostForInvite,
            [EHomeviewWebinarError.WEBINAR_ERROR_PANELIST_NEED_SIGN_IN] = I18NKeys.WebinarAskHostForInvite,
            [EHomeviewWebinarError.WEBINAR_ERROR_PASSWORD_ERROR] = I18NKeys.WebinarCanNotJoin,
            [EHomeviewWebinarError.WEBINAR_ERROR_EXPIRED] = I18NKeys.WebinarInvalidLink,
            [EHomeviewWebinarError.WEBINAR_ERROR_RESTRICT_EMAIL_INVALID] = I18NKeys.WebinarIsRestricted,
            [EHomeviewWebinarError.WEBINAR_ERROR_RESTRICT_USE_OTHER_LINK] = I18NKeys.WebinarInvalidLink,
            [EHomeviewWebinarError.EWebinarError_Meeting_NotLive] = I18NKeys.WebinarAttendeeMaskTipsWaitingToStart,
        };

        private readonly TextBlock _message = new TextBlock
        {
            Foreground = Brushes.White,
            FontSize = 24,
            TextWrapping = TextWrapping.Wrap,
            TextAlignment = TextAlignment.Center,
            HorizontalAlignment = HorizontalAlignment.Center,
            VerticalAlignment = VerticalAlignment.Center,
        };

        /// <summary>
        /// The page starts at None, so it is blank until WebinarError is set.
        /// </summary>
        private EHomeviewWebinarError _webinarError = EHomeviewWebinarError.None;

        public WebinarErrorPageView()
        {
            Content = _message;
        }

        /// <summary>
        /// A code that has an error page gives itself; any other code gives None.
        /// </summary>
        public static EHomeviewWebinarError ConvertEHomeviewWebinarError(EHomeviewWebinarError errorCode)
        {
            // For example, WEBINAR_ERROR_EXPIRED gives itself back, and a code with no entry gives
            // None.
            return s_messages.ContainsKey(errorCode) ? errorCode : EHomeviewWebinarError.None;
        }

        public EHomeviewWebinarError WebinarError
        {
            get => _webinarError;
            set
            {
                _webinarError = value;
                // The text is localized only when the value is set, so it keeps the old language
                // until WebinarError is set again. A code with no entry, None included, empties
                // the text.
                _message.Text = s_messages.TryGetValue(value, out var key) ? key.GetLocalizationString() : string.Empty;
                LogInfo($"WebinarError={value}");
            }
        }
    }
}
