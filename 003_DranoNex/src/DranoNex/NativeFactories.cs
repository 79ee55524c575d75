using NativeCore;

namespace DranoNex;

// The native core's factories, called by the wrappers and by the program. The objects come from
// the native core (stubs/NativeCore stands in for it).

public partial interface IActiveSpeakerViewModel
{
    /// <summary>
    /// Static interface members are called through the interface name, as
    /// IActiveSpeakerViewModel.createInstance(), not through an instance or implementing class. The
    /// type argument is the interface itself, so the result is already typed and needs no cast.
    /// Each factory in this group goes through Core.Create, not the Core.Instance path used by the
    /// managers further down.
    /// </summary>
    static IActiveSpeakerViewModel createInstance() => Core.Create<IActiveSpeakerViewModel>();
}

public partial interface IAnnotationsController
{
    /// <summary>
    /// Core.Create is generic over the interface, so adding a view model needs only another partial
    /// interface with this one-line factory.
    /// </summary>
    static IAnnotationsController createInstance() => Core.Create<IAnnotationsController>();
}

public partial interface IBannerViewModel
{
    static IBannerViewModel createInstance() => Core.Create<IBannerViewModel>();
}

public partial interface IChatViewModel
{
    static IChatViewModel createInstance() => Core.Create<IChatViewModel>();
}

public partial interface IDebugPanelViewModel
{
    static IDebugPanelViewModel createInstance() => Core.Create<IDebugPanelViewModel>();
}

public partial interface IFilmstripViewModel
{
    static IFilmstripViewModel createInstance() => Core.Create<IFilmstripViewModel>();
}

public partial interface IGalleryViewModel
{
    static IGalleryViewModel createInstance() => Core.Create<IGalleryViewModel>();
}

public partial interface IHostSeganalytics
{
    static IHostSeganalytics createInstance() => Core.Create<IHostSeganalytics>();
}

public partial interface IInmeetingViewModel
{
    static IInmeetingViewModel createInstance() => Core.Create<IInmeetingViewModel>();
}

public partial interface ILocalParticipantViewModel
{
    static ILocalParticipantViewModel createInstance() => Core.Create<ILocalParticipantViewModel>();
}

public partial interface IRoomApplicationViewModel
{
    static IRoomApplicationViewModel createInstance() => Core.Create<IRoomApplicationViewModel>();
}

public partial interface IRoomHomeViewModel
{
    static IRoomHomeViewModel createInstance() => Core.Create<IRoomHomeViewModel>();
}

public partial interface IRoomHostPairingCodeViewModel
{
    static IRoomHostPairingCodeViewModel createInstance() => Core.Create<IRoomHostPairingCodeViewModel>();
}

public partial interface IRoomSoftphoneViewModel
{
    static IRoomSoftphoneViewModel createInstance() => Core.Create<IRoomSoftphoneViewModel>();
}

public partial interface IRoomSplashViewModel
{
    static IRoomSplashViewModel createInstance() => Core.Create<IRoomSplashViewModel>();
}

public partial interface IRoomUpcomingInfoViewModel
{
    static IRoomUpcomingInfoViewModel createInstance() => Core.Create<IRoomUpcomingInfoViewModel>();
}

public partial interface IRoomWebinarViewModel
{
    static IRoomWebinarViewModel createInstance() => Core.Create<IRoomWebinarViewModel>();
}

public partial interface IRoomWhatsNewViewModel
{
    static IRoomWhatsNewViewModel createInstance() => Core.Create<IRoomWhatsNewViewModel>();
}

public partial interface IShareCameraPreviewViewModel
{
    static IShareCameraPreviewViewModel createInstance() => Core.Create<IShareCameraPreviewViewModel>();
}

public partial interface IShareContentViewModel
{
    static IShareContentViewModel createInstance() => Core.Create<IShareContentViewModel>();
}

public partial interface ISipMeetingViewModel
{
    static ISipMeetingViewModel createInstance() => Core.Create<ISipMeetingViewModel>();
}

public partial interface ITsFeedBackViewModel
{
    static ITsFeedBackViewModel createInstance() => Core.Create<ITsFeedBackViewModel>();
}

public partial interface ITsHomeControlPanelViewModel
{
    static ITsHomeControlPanelViewModel createInstance() => Core.Create<ITsHomeControlPanelViewModel>();
}

public partial interface ITsHomeSettingViewModel
{
    static ITsHomeSettingViewModel createInstance() => Core.Create<ITsHomeSettingViewModel>();
}

public partial interface ITsInMeetingControlPanelViewModel
{
    static ITsInMeetingControlPanelViewModel createInstance() => Core.Create<ITsInMeetingControlPanelViewModel>();
}

public partial interface ITsInmeetingProcessViewModel
{
    static ITsInmeetingProcessViewModel createInstance() => Core.Create<ITsInmeetingProcessViewModel>();
}

public partial interface ITsLocalShareControlPanelViewModel
{
    static ITsLocalShareControlPanelViewModel createInstance() => Core.Create<ITsLocalShareControlPanelViewModel>();
}

public partial interface ITsMeetingAssignModeratorViewModel
{
    static ITsMeetingAssignModeratorViewModel createInstance() => Core.Create<ITsMeetingAssignModeratorViewModel>();
}

public partial interface ITsMeetingParticipantsOperationViewModel
{
    static ITsMeetingParticipantsOperationViewModel createInstance() => Core.Create<ITsMeetingParticipantsOperationViewModel>();
}

public partial interface ITsRoomInviteByCompanyViewModel
{
    static ITsRoomInviteByCompanyViewModel createInstance() => Core.Create<ITsRoomInviteByCompanyViewModel>();
}

public partial interface ITsRoomInviteByEmailViewModel
{
    static ITsRoomInviteByEmailViewModel createInstance() => Core.Create<ITsRoomInviteByEmailViewModel>();
}

public partial interface ITsShareScreenPageControlViewModel
{
    static ITsShareScreenPageControlViewModel createInstance() => Core.Create<ITsShareScreenPageControlViewModel>();
}

public partial interface ITsThumbnailViewModel
{
    static ITsThumbnailViewModel createInstance() => Core.Create<ITsThumbnailViewModel>();
}

public partial interface ITsViewLaoutControlViewModel
{
    static ITsViewLaoutControlViewModel createInstance() => Core.Create<ITsViewLaoutControlViewModel>();
}

public partial interface IUpgradeViewModel
{
    static IUpgradeViewModel createInstance() => Core.Create<IUpgradeViewModel>();
}

public partial interface IWhiteboardViewModel
{
    static IWhiteboardViewModel createInstance() => Core.Create<IWhiteboardViewModel>();
}

// Process-wide managers: every call reaches the same native manager.

public partial interface IRoomsHostManager
{
    /// <summary>
    /// Core.Instance hands back the shared manager, so state set through one caller's reference is
    /// visible to every other caller.
    /// </summary>
    static IRoomsHostManager createInstance() => Core.Instance<IRoomsHostManager>();
}

public partial interface IHostLoggingManager
{
    /// <summary>
    /// Same shared path as IRoomsHostManager; the name createInstance does not mean a new manager
    /// per call.
    /// </summary>
    static IHostLoggingManager createInstance() => Core.Instance<IHostLoggingManager>();
}

public partial interface IRoomWebViewInstallManager
{
    /// <summary>
    /// Shared like the other managers; repeated calls do not create separate managers.
    /// </summary>
    static IRoomWebViewInstallManager createInstance() => Core.Instance<IRoomWebViewInstallManager>();
}

public partial interface IDotnetProviderCenter
{
    /// <summary>
    /// Named getInstance rather than createInstance, but it reaches the shared center through the
    /// same Core.Instance call.
    /// </summary>
    static IDotnetProviderCenter getInstance() => Core.Instance<IDotnetProviderCenter>();
}

public partial interface INativeProviderCenter
{
    /// <summary>
    /// Same shared path as IDotnetProviderCenter, with the native center interface as the type
    /// argument.
    /// </summary>
    static INativeProviderCenter getInstance() => Core.Instance<INativeProviderCenter>();
}
