/*
 * Declares, as a partial interface, ten parameterless create methods. Each returns a distinct view
 * model controller interface, covering pair codes, room admin and selection, activation code,
 * debug settings, scheduler views, breakout rooms and an emoji picker.
 */
namespace Ixvalin;

public partial interface IViewModelControllerFactory
{
    IHostPaircodeViewModelController createHostPaircodeViewModelController();

    IConnectorPaircodeViewModelController createConnectorPaircodeViewModelController();

    IRoomAdminViewModelController createRoomAdminViewModelController();

    ISelectRoomViewModelController createSelectRoomViewModelController();

    IActivationCodeViewModelController createActivationCodeViewModelController();

    IDebugSettingViewModelController createDebugSettingViewModelController();

    ISchedulerHomeViewModelController createSchedulerHomeViewModelController();

    ISchedulerTodayUpcomingViewModelController createSchedulerTodayUpcomingViewModelController();

    IBreakoutRoomViewModelController createBreakoutRoomViewModelController();

    IEmojiPickerViewModelController createEmojiPickerViewModelController();
}
