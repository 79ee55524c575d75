/*
 * Extends the library whiteboard view model so it also implements IInitClean, with constructors
 * passing straight to the base.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using RoomsHost.Extension;
using RoomsHost.Utils.Render;

namespace RoomsHost.Utils.WhiteBoard;

public class UIWhiteboardViewModel : DranoNex.ViewModels.WhiteboardViewModel, IInitClean
{
    public UIWhiteboardViewModel()
    {
    }

    public UIWhiteboardViewModel(DranoNex.IWhiteboardViewModel source) : base(source)
    {
    }
}
