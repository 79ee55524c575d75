/*
 * Backs the branded lobby shown to webinar attendees: banner, logo, theme colour and scheduled
 * start time. UpdateBrandLobbyInfo reads the brand info from WebinarAttendeeMeetingService and
 * hands each image URL to an update method. That method shows a placeholder and starts a download
 * without waiting for it. A finished image is applied on the main dispatcher together with its
 * URL, so a later call with the same URL is skipped. When the main tip is the meeting-ended
 * message, the view model also tracks recording availability to set the sub tip, and OnClean puts
 * the images back to their placeholder state.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Ixvalin.Controllers;
using Render.Core;
using RoomsHost.Common.Enums;
using RoomsHost.Common.Managers;
using RoomsHost.I18N;
using RoomsHost.Models;
using RoomsHost.Utils.Extension;
using RoomsHost.Utils.Logger;

namespace RoomsHost.ViewModels.WebinarAttendee
{
    /// <summary>
    /// Webinar Attendee Brand Lobby
    /// </summary>
    public class WebinarAttendeeBrandLobbyViewModel : WebinarAttendeeMaskViewModelBase
    {
        /// <summary>
        ///  构造函数
        /// </summary>
        public WebinarAttendeeBrandLobbyViewModel()
        {
            // Loading the default banner here means _defaultBannerImage is set before
            // UpdateBannerImage or OnClean assigns it to BannerImage.
            LoadDefaultBannerImage();
        }

        protected override void OnInit(LogTransInfo logTransInfo)
        {
            base.OnInit(logTransInfo);

            // The subscription depends on the main tip; OnClean repeats the same test to
            // unsubscribe.
            if (_mainTips is I18NKeys.WebinarAttendeeMeetingEnded)
            {
                WebinarAttendeeMeetingService.Controller.OnRecordingAvailableUpdated += OnRecordingAvailableUpdated;
            }
        }

        protected override void OnClean(LogTransInfo logTransInfo)
        {
            // Clearing the recorded URLs makes the next UpdateBrandLobbyInfo download both images
            // again, even if the URLs are unchanged.
            _currentBannerImageInfo = string.Empty;
            _currentLogoImageInfo = string.Empty;
            BannerImage = _defaultBannerImage;
            LogoImage = null;

            if (_mainTips is I18NKeys.WebinarAttendeeMeetingEnded)
            {
                WebinarAttendeeMeetingService.Controller.OnRecordingAvailableUpdated -= OnRecordingAvailableUpdated;
            }

            base.OnClean(logTransInfo);
        }

        #region ViewModel 属性

        private BitmapImage _bannerImage;

        /// <summary>
        /// 展示的 Banner 图片
        /// </summary>
        public BitmapImage BannerImage
        {
            get => _bannerImage;
            private set => OnPropertyChanged(ref _bannerImage, value);
        }

        private BitmapImage _logoImage;

        /// <summary>
        /// 展示的 Logo 图片
        /// </summary>
        public BitmapImage LogoImage
        {
            get => _logoImage;
            private set => OnPropertyChanged(ref _logoImage, value);
        }

        private SolidColorBrush _themeColor;

        /// <summary>
        /// 展示的 Banner 背景色
        /// </summary>
        public SolidColorBrush ThemeColor
        {
            get => _themeColor;
            private set => OnPropertyChanged(ref _themeColor, value);
        }

        private string _webinarTime = string.Empty;

        /// <summary>
        /// 展示的 Webinar 日期时间信息
        /// </summary>
        public string WebinarTime
        {
            get => _webinarTime;
            private set => OnPropertyChanged(ref _webinarTime, value);
        }

        #endregion

        /// <summary>
        /// 更新 Webinar Brand Lobby 信息
        /// </summary>
        public void UpdateBrandLobbyInfo()
        {
            LogInfo(TraceTag.Start);

            // The two image updates return before their downloads finish; only the theme colour is
            // applied at once.
            var theme = WebinarAttendeeMeetingService.GetWebinarBrandLobbyInfo();
            UpdateBannerImage(theme.BannerImageUrl);
            UpdateLogoImage(theme.LogoImageUrl);
            UpdateThemeColor(theme.ThemeColor);

            LogInfo(TraceTag.End);
        }


        protected override void OnUpdateTips()
        {
            // Refreshing tips here recomputes only the scheduled-time text.
            UpdateWebinarTime();
        }

        ///<summary>
        /// 会议录制是否可用的状态更新，据此更新副提示
        ///</summary>
        private void OnRecordingAvailableUpdated(bool isAvailable)
        {
            LogInfo($"Start,isAvailable={isAvailable}");

            if (isAvailable)
            {
                // Only the sub tip changes; UpdateTips then pushes the new text out.
                _subTips = I18NKeys.WebinarAttendeeMeetingRecordingAvailable;
            }
            else
            {
                _subTips = I18NKeys.WebinarAttendeeMeetingRecordingNotAvailable;
            }

            UpdateTips();

            LogInfo(TraceTag.End);
        }

        private void UpdateThemeColor(System.Windows.Media.Color themeColor)
        {
            LogInfo(TraceTag.Start);

            // A new brush is built on every call, so the property is assigned a new object each
            // time.
            ThemeColor = new SolidColorBrush(themeColor);

            LogInfo(TraceTag.End);
        }

        private void UpdateWebinarTime()
        {
            LogInfo(TraceTag.Start);

            // Matches only a non-null ScheduledStartTime; the text becomes "date time (zone)", and
            // without a start time it is emptied.
            if (_webinarMeetingInfo.ScheduledStartTime is { } dateTime)
            {
                var datePart = I18NManager.TimeFormat.GetUTCDateFormat(dateTime, isFull: true);
                var timePart = I18NManager.TimeFormat.GetUTCTimeFormat(dateTime);
                var zone = I18NManager.TimeFormat.GetCurrentTimeZone();
                WebinarTime = $"{datePart} {timePart} ({zone})";
            }
            else
            {
                WebinarTime = string.Empty;
            }

            LogInfo($"{TraceTag.End},Success");
        }

        private void LoadDefaultBannerImage()
        {
            if (_logoImage != null)
                return;

            LogInfo(TraceTag.Start);
            // The placeholder is only stored here; BannerImage receives it on the first banner
            // update or on clean.
            var theme = ResourceUtil.GetBitmapImageResource(BitmapImageResourceKey.WebinarAttendee_BannerImage_Default);
            _defaultBannerImage = theme;
        }


        #region 图片管理

        private string _currentBannerImageInfo = string.Empty;
        private BitmapImage _defaultBannerImage;

        private void UpdateBannerImage(string url)
        {
            LogInfo(TraceTag.Start);

            // A URL counts as loaded only after its image was applied, so a pending or failed load
            // of the same URL is started again.
            if (_currentBannerImageInfo.Equals(url) &&
                BannerImage != null)
            {
                LogInfo($"{TraceTag.Return},Same Image");
                return; // 相同图片不重复加载
            }

            // Clearing first keeps a failed download from leaving a stale URL that would make
            // later calls skip.
            _currentBannerImageInfo = string.Empty;
            BannerImage = _defaultBannerImage; // 切换至默认图片
            // Not awaited: the placeholder stays visible until the dispatcher callback replaces
            // it.
            LoadImageAsync(url, isBannerImage: true);

            LogInfo(TraceTag.End);
        }

        private string _currentLogoImageInfo = string.Empty;

        private void UpdateLogoImage(string url)
        {
            LogInfo(TraceTag.Start);

            if (_currentLogoImageInfo.Equals(url) &&
                LogoImage != null)
            {
                LogInfo($"{TraceTag.Return},Same Image");
                return; // 相同图片不重复加载
            }

            _currentLogoImageInfo = string.Empty;
            // The logo has no placeholder, so it is cleared until the new download lands.
            LogoImage = null; // 切换至无图片状态
            LoadImageAsync(url, isBannerImage: false);

            LogInfo(TraceTag.End);
        }


        private async Task LoadImageAsync(string imageUrl, bool isBannerImage)
        {
            LogInfo(TraceTag.Start);

            try
            {
                // An empty or null URL leaves the placeholder (or no logo) and the recorded URL
                // empty.
                if (string.IsNullOrEmpty(imageUrl))
                {
                    LogInfo($"{TraceTag.End},imageUrl IsNullOrEmpty");
                    return;
                }


                // A fresh client is created per download and disposed when the method ends.
                using var httpClient = new HttpClient();
                var imageData = await httpClient.GetByteArrayAsync(imageUrl);

                var bitmapImage = new BitmapImage();
                bitmapImage.BeginInit();
                // The bitmap is built from the downloaded bytes through an in-memory stream.
                bitmapImage.StreamSource = new MemoryStream(imageData);
                bitmapImage.EndInit();
                LogInfo($"Load,{bitmapImage.PixelWidth}x{bitmapImage.PixelHeight},Success");

                // The image and its URL are set together on the main dispatcher, so bound controls
                // update there and the URL is only recorded once its image is showing.
                RoomsDispatcherManager.MainDispatcher.DispatchToInvoke(() =>
                {
                    if (isBannerImage)
                    {
                        _currentBannerImageInfo = imageUrl;
                        BannerImage = bitmapImage;
                        LogInfo($"{TraceTag.End},Update BannerImage");
                    }
                    else
                    {
                        _currentLogoImageInfo = imageUrl;
                        LogoImage = bitmapImage;
                        LogInfo($"{TraceTag.End},Update LogoImage");
                    }
                });
            }
            catch (Exception ex)
            {
                // Network or decode errors are logged and swallowed; the placeholder and empty URL
                // remain, so the next update tries again.
                LogError($"{TraceTag.End},Failed to load image: {ex.Message}");
            }
        }

        #endregion
    }
}
