/*
 * Adds nothing to TouchConfigComboBoxItemEntity; it only gives device items their own type.
 */
namespace RoomsHost.Common.Models
{
    public class MediaDeviceEntity : TouchConfigComboBoxItemEntity
    {
        public MediaDeviceEntity()
        {
        }
    }
}
