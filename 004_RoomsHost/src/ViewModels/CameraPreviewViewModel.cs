/*
 * View model for the camera preview, bound to UICameraPreviewViewModel.
 */
using RoomsHost.UIControllers;

namespace RoomsHost.ViewModels
{
    public class CameraPreviewViewModel : ViewModelBase<UICameraPreviewViewModel>
    {
        public CameraPreviewViewModel()
        {

        }
    }
}
