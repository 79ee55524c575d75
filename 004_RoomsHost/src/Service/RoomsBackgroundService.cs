/*
 * Keeps one WPF Image control showing the room application's background image. On init it
 * subscribes to the application view model's background change event, and
 * InitBackgroundImageControl reads the current path on demand. Both routes go through
 * UpdateBackgroundImageSouce, which shows the file at the given path when it exists and decodes.
 * Otherwise it falls back to a packaged default image that is decoded once and then cached.
 */
using System;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using DranoNex.ViewModels;
using RoomsHost.Common.UIControllers;
using RoomsHost.Service.Base;
using RoomsHost.Utils.Logger;

namespace RoomsHost.Service
{
    public class RoomsBackgroundService : ServiceBase
    {
        /// <summary>
        /// The packaged default is decoded on the first fallback and reused after that; if that
        /// decode fails it stays null and the next fallback tries again.
        /// </summary>
        private BitmapImage _defaultBackgroundImage;

        private UIRoomApplicationViewModel RoomsApplicationViewModel => UIRoomApplicationViewModel.Instance;

        /// <summary>
        /// The service keeps this same control instance for its whole lifetime and only swaps its
        /// Source.
        /// </summary>
        public Image BackgroundImageControl { get; } = new Image();

        protected override void OnInit(LogTransInfo logTransInfo)
        {
            RoomsApplicationViewModel.OnBgImageChanged += OnBgImageChanged;
        }

        protected override void OnClean(LogTransInfo logTransInfo)
        {
            RoomsApplicationViewModel.OnBgImageChanged -= OnBgImageChanged;
        }

        private void OnBgImageChanged(string imageLocation)
        {
            var transInfo = new LogTransInfo();
            LogInfo($"Start,BackgroundImage:{imageLocation}", transInfo);
            UpdateBackgroundImageSouce(transInfo, imageLocation);
            LogInfo($"End,BackgroundImage:{imageLocation}", transInfo);
        }

        /// <summary>
        /// The subscription only handles changes raised after it, so this reads the current path
        /// directly to fill the control the first time.
        /// </summary>
        public void InitBackgroundImageControl(LogTransInfo logTransInfo)
        {
            var transInfo = new LogTransInfo(logTransInfo);
            LogInfo($"Start", transInfo);
            var imageLocation = RoomsApplicationViewModel.getCurrentBgImage();
            UpdateBackgroundImageSouce(transInfo, imageLocation);
            LogInfo($"End", transInfo);
        }

        private void UpdateBackgroundImageSouce(LogTransInfo logTransInfo, string path)
        {
            var transInfo = new LogTransInfo(logTransInfo);
            LogInfo($"Start,path={path}", transInfo);
            // A null or empty path or a missing file goes straight to the default, and so does an
            // existing file that fails to decode.
            if (!string.IsNullOrEmpty(path) && System.IO.File.Exists(path))
            {
                var fileUri = new Uri(path, UriKind.Absolute);
                var bitsmapImage = CreateBitmapImage(transInfo, fileUri);
                if (bitsmapImage != null)
                {
                    BackgroundImageControl.Source = bitsmapImage;
                    LogInfo($"End,Use custom image", transInfo);
                    return;
                }
            }

            if (_defaultBackgroundImage == null)
            {
                var bitsmapImageUri = new Uri("pack://application:,,,/RoomsHost;component/Resources/Assets/background.jpg", UriKind.Absolute);
                _defaultBackgroundImage = CreateBitmapImage(transInfo, bitsmapImageUri);
            }

            // If the default image also failed to decode, Source ends up null here.
            BackgroundImageControl.Source = _defaultBackgroundImage;
            LogInfo($"End,Use default image", transInfo);
        }

        private BitmapImage CreateBitmapImage(LogTransInfo logTransInfo, Uri uri)
        {
            var transInfo = new LogTransInfo(logTransInfo);
            LogInfo($"Start,uri={uri}", transInfo);
            try
            {
                var bitmapImage = new BitmapImage();
                bitmapImage.BeginInit();
                bitmapImage.UriSource = uri;
                // With both decode sizes set, WPF decodes to exactly 1920x1080 whatever the
                // source's aspect ratio, which also bounds the memory each image takes.
                bitmapImage.DecodePixelWidth = 1920;
                bitmapImage.DecodePixelHeight = 1080;
                // OnLoad reads the whole image during EndInit, so the file is not held open
                // afterwards and decode errors are raised inside this try.
                bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                bitmapImage.EndInit();
                // Freezing makes the bitmap immutable and usable across threads, so the cached
                // default can be reassigned safely.
                bitmapImage.Freeze();

                LogInfo($"End", transInfo);
                return bitmapImage;
            }
            catch (Exception ex)
            {
                LogWarn($"create background image failed!,{ex}", transInfo);
            }

            LogWarn($"Error", transInfo);
            return null;
        }
    }
}
