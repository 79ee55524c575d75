/*
 * Describes a share guide controller with Initialize, SetContainer and Clean, each taking log
 * trace info.
 */
using RoomsHost.Utils.Logger;

namespace RoomsHost.UserControls.ShareGuide
{
    public interface IShareGuideController
    {
        void Initialize(LogTransInfo logTransInfo);

        void Clean(LogTransInfo logTransInfo);

        void SetContainer(ShareGuideContainer container, LogTransInfo logTransInfo);
    }
}
