/*
 * Copies brand-lobby data from an IxvalinBrandLobbyInfo into properties WPF can bind to. Update
 * turns blank image URLs into empty strings and replaces a blank theme color with a default hex
 * before parsing it into a Color. As it goes, Update builds one log line describing each field and
 * writes it at the end. ToString reports the current values.
 */
using Ixvalin;
using RoomsHost.Common.Extensions;
using RoomsHost.Common.Helpers;
using RoomsHost.Utils.Logger;
using System.Windows.Media;

namespace RoomsHost.Models
{
    public class WebinarAttendeeBrandLobbyInfo
    {
        public string BannerImageUrl { get; private set; } = string.Empty;
        public string LogoImageUrl { get; private set; } = string.Empty;
        public Color ThemeColor { get; private set; }
        /// <summary>
        /// Starts true and keeps that value until the first Update copies the incoming flag.
        /// </summary>
        public bool IsBrandLobby { get; private set; } = true;
        /// <summary>
        /// Fallback used when the incoming theme color is null, empty or whitespace.
        /// </summary>
        readonly string _defaultThemeColorHex = "#2C2CC0";
        string _themeColorHex = string.Empty;
        public void Update(IxvalinBrandLobbyInfo brandLobbyInfo)
        {       
            var info = new System.Text.StringBuilder();
            IsBrandLobby = brandLobbyInfo.isBrandLobby;
            info.Append($"{nameof(IsBrandLobby)}={IsBrandLobby},");

            BannerImageUrl = brandLobbyInfo.bannerImageInfo;
            if (CheckStringIsEmpty(BannerImageUrl))
            {
                BannerImageUrl = string.Empty;
                info.Append($"{nameof(BannerImageUrl)} get Empty,");
            }
            else
            {
                info.Append($"{nameof(BannerImageUrl)}={BannerImageUrl},");
            }
            LogoImageUrl = brandLobbyInfo.logoInfo;
            if (CheckStringIsEmpty(LogoImageUrl))
            {
                LogoImageUrl = string.Empty;
                info.Append($"{nameof(LogoImageUrl)} get Empty,");
            }
            else
            {
                info.Append($"{nameof(LogoImageUrl)}={LogoImageUrl},");
            }
            _themeColorHex = brandLobbyInfo.themeColor;
            if (CheckStringIsEmpty(_themeColorHex))
            {
                _themeColorHex = _defaultThemeColorHex;
                info.Append($"{nameof(ThemeColor)} get Empty,Fix to {_themeColorHex}");
            }
            else
            {
                info.Append($"{nameof(ThemeColor)}={_themeColorHex}");
            }
            // ConvertFromString accepts hex such as "#2C2CC0" or a named color. An unparsable
            // string throws here, after the flag, the URLs and _themeColorHex are already updated,
            // and before ThemeColor changes or the log line is written.
            ThemeColor = (Color)ColorConverter.ConvertFromString(_themeColorHex);
            Log.Instance.Info(info.ToString());
        }
        public override string ToString()
        {
            return $"{nameof(BannerImageUrl)}={BannerImageUrl}," +
                $"{nameof(LogoImageUrl)}={LogoImageUrl}," +
                $"{nameof(ThemeColor)}={ThemeColor}";
        }
        private bool CheckStringIsEmpty(string str)
        {
            // True for null, for "" and for whitespace-only text such as "   ".
            return string.IsNullOrEmpty(str) || string.IsNullOrWhiteSpace(str);
        }
    }
}
