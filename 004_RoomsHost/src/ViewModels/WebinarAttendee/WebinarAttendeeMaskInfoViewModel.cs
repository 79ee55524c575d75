/*
 * Mask view model that chooses a tip image from the background type it is given. Tip texts and the
 * webinar name come from the base class. OnCultureChanged is empty and replaces the base
 * re-render, so tip texts are not refreshed on a culture change. OnUpdateTips is empty, so
 * rendering tips adds nothing further.
 */
namespace RoomsHost.ViewModels.WebinarAttendee
{
    using System.Windows.Media.Imaging;
    using RoomsHost.Common.Enums;
    using RoomsHost.Utils.Extension;

    /// <summary>
    /// 自定义遮罩界面ViewModel
    /// </summary>
    public class WebinarAttendeeMaskInfoViewModel : WebinarAttendeeMaskViewModelBase
    {
        /// <summary>
        /// Starts visible; a binding or caller can turn the name off.
        /// </summary>
        private bool _isShowWebinarName = true;
        private BitmapImage? _tipsImage;

        /// <summary>
        /// Gets the mask background type
        /// </summary>
        public WebinarAttendeeMaskBgType WebinarAttendeeMaskBgType
        {
            // Plain auto-property: assigning it raises no change notification, unlike TipsImage.
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether is show webinar name
        /// </summary>
        public bool IsShowWebinarName
        {
            get => this._isShowWebinarName;

            set => this.OnPropertyChanged(ref this._isShowWebinarName, value);
        }

        /// <summary>
        /// Gets or sets TipsImage的ImageSource，当非空时，显示图片
        /// </summary>
        public BitmapImage? TipsImage
        {
            get => this._tipsImage;

            private set => this.OnPropertyChanged(ref this._tipsImage, value);
        }

        /// <summary>
        /// UpdateBgImage
        /// </summary>
        /// <param name="webinarAttendeeMaskBgType">Webinar Attendee Mask Background Type</param>
        public void UpdateBackgroundImage(WebinarAttendeeMaskBgType webinarAttendeeMaskBgType)
        {
            this.LogInfo("Start");

            // Recorded before the image lookup so callers can read back the last requested type.
            this.WebinarAttendeeMaskBgType = webinarAttendeeMaskBgType;

            // Any type not listed in the switch keeps None, and that key is still passed to the
            // resource lookup below.
            BitmapImageResourceKey imageSource = BitmapImageResourceKey.None;

            switch (webinarAttendeeMaskBgType)
            {
                case WebinarAttendeeMaskBgType.Welcome:
                    imageSource = BitmapImageResourceKey.AttendeeMaskWaitingMeetingBg;
                    break;

                case WebinarAttendeeMaskBgType.Waiting:
                    imageSource = BitmapImageResourceKey.AttendeeMaskWaitingToStartBg;
                    break;

                case WebinarAttendeeMaskBgType.RestrictedError:
                    imageSource = BitmapImageResourceKey.AttendeeMaskRestrictedJoinBg;
                    break;
            }

            var bitmapImage = ResourceUtil.GetBitmapImageResource(imageSource);

            // Assigned through OnPropertyChanged so the bound image updates.
            this.TipsImage = bitmapImage;

            this.LogInfo($"End,UpdateBgImage,imageSource={imageSource},End");
        }

        /// <summary>
        /// OnCultureChanged
        /// </summary>
        protected override void OnCultureChanged()
        {
        }

        /// <summary>
        /// UpdateTips
        /// </summary>
        protected override void OnUpdateTips()
        {
        }
    }
}
