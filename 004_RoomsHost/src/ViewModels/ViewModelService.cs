/*
 * Static factory helpers that return chat view model, video render engine and annotations
 * controller instances, each by a constructor or a createInstance call.
 */
using DranoNex.ViewModels;

namespace RoomsHost.ViewModels
{
    internal static class ViewModelService
    {
        public static DranoNex.IChatViewModel CreateChatViewModel(DranoNex.IChatViewModel chatViewModel = null)
        {
            // The optional argument is passed straight to the ChatViewModel constructor; null is
            // the default.
            return new ChatViewModel(chatViewModel);
        }

        public static DranoNex.IVideoRenderEngine GetVideoRenderEngine()
        {
            return DranoNex.IVideoRenderEngine.createInstance();
        }

        public static DranoNex.IAnnotationsController GetAnnotationsController()
        {
            return DranoNex.IAnnotationsController.createInstance();
        }
    }
}
