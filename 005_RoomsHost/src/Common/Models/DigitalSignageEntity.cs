/*
 * Signage setting pairing an enabled flag with a media URL; the one-argument constructor sets the
 * URL to empty, while a default instance holds a null URL.
 */
namespace RoomsHost.Common.Models
{
    public struct DigitalSignageEntity
    {
        public bool IsEnabled { get; }

        public string MediaUrl { get; }

        public DigitalSignageEntity(bool isEnabled, string mediaUrl)
        {
            this.IsEnabled = isEnabled;
            this.MediaUrl = mediaUrl;
        }

        public DigitalSignageEntity(bool isEnabled)
        {
            this.IsEnabled = isEnabled;
            this.MediaUrl = string.Empty;
        }
    }
}
