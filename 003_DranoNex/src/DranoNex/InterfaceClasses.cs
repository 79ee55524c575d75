/*
 * Declares the managed side of a native UI bridge: view-model interfaces that managed code calls
 * into, sink interfaces that receive their callbacks, opaque structs standing for native sink
 * objects, and shared enums. Each view model follows one pattern: addSink and removeSink register
 * a callback object, init and clean bracket the model's use, getters read current state, and the
 * sink's on... methods report changes. Booleans crossing the boundary are marshalled as single
 * bytes, and each enum carries fixed integer values.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace DranoNex;

[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
internal struct IUiEventSinkCsCppImpl
{
	/// <summary>
	/// Raw 64-bit native value, never read or written by managed code here.
	/// </summary>
	private long _native;
}

public interface IUiEventSink
{
	/// <summary>
	/// U1 marshals the bool as one byte, like a C++ bool, rather than the 4-byte default.
	/// </summary>
	void onRoomsUiEvent(RoomsUiEvent uiEvent, [MarshalAs(UnmanagedType.U1)] bool isHidden);

	void onCustomUiEvent(CustomEventName uiEvent, [MarshalAs(UnmanagedType.U1)] bool isHidden);
}

public interface BeldavoEventImpl
{
	void onBeldavoEvent(BeldavoEvent beldavoEvent);
}

/// <summary>
/// Levels rise from 0 (UNDEFINE) to 4 (DANGER), with CHAT = 5 sitting outside that severity order.
/// </summary>
public enum BeldavoEventLevel
{
	UNDEFINE = 0,
	SUCCESS = 1,
	INFO = 2,
	WARNING = 3,
	DANGER = 4,
	CHAT = 5
}

/// <summary>
/// Numeric order runs opposite to importance: HIGH = 1 sorts before LOW = 3, and NONE = 0 comes
/// first.
/// </summary>
public enum BeldavoEventDisplayPriority
{
	NONE = 0,
	HIGH = 1,
	NORMAL = 2,
	LOW = 3
}

/// <summary>
/// LOGGED_IN_RC_ONLY = 3 is a separate state, so a check like status == LOGGED_IN does not match
/// it.
/// </summary>
public enum LoginStatus
{
	NOT_LOGGED_IN = 0,
	IN_PROGRESS = 1,
	LOGGED_IN = 2,
	LOGGED_IN_RC_ONLY = 3
}

/// <summary>
/// Explicit values stop at WIRELESSWITHPROXIMITY = 8.
/// </summary>
public enum InmeetingShareGuideType
{
	BROWSER = 0,
	DESKTOPWITHPAIRCODE = 1,
	DESKTOPWITHOUTPAIRCODE = 2,
	DESKTOPWITHMEETINGID = 3,
	WEBINARMEETING = 4,
	CAMERAPREVIEW = 5,
	HDMISHARING = 6,
	WIRELESS = 7,
	WIRELESSWITHPROXIMITY = 8,
	/// <summary>
	/// Implicit numbering continues from 8: NoSharing = 9, Pairing = 10, PresenterView = 11,
	/// SharePreview = 12.
	/// </summary>
	NoSharing,
	Pairing,
	PresenterView,
	SharePreview,
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
internal struct ITsShareScreenPageControlViewModelSinkCsCppImpl
{
	private long _native;
}

public interface ITsShareScreenPageControlViewModelNative
{
	void init();

	void clean();

	void addSink(ITsShareScreenPageControlViewModelSink sink);

	void removeSink(ITsShareScreenPageControlViewModelSink sink);

	/// <summary>
	/// Despite the parameter name, the argument is an EShareScreenTabPage, not an
	/// InmeetingShareGuideType.
	/// </summary>
	void setShareScreenTabPage(EShareScreenTabPage guideType);

	void cancelShare();
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
internal struct IVideoRenderEngineSinkCsCppImpl
{
	private long _native;
}

public interface IVideoRenderEngineSink
{
	void onVideoRendered();

	void onRenderException(string errorCode);
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
internal struct IVideoFrameSinkCsCppImpl
{
	private long _native;
}

public interface IVideoFrameSink
{
	/// <summary>
	/// Planar YUV frame: yptr, uptr and vptr are plane addresses passed as 64-bit integers, and
	/// each stride is the row pitch of its plane, which can exceed width.
	/// </summary>
	void onVideoframeUpdated(long yptr, int yStride, long uptr, int uStride, long vptr, int vStride, int width, int height);

	/// <summary>
	/// texture is a native handle carried as a long, with the frame size beside it.
	/// </summary>
	void onVideoTextureUpdated(long texture, int width, int height);
}

/// <summary>
/// Same members as IVideoFrameSink; the view port registers the two through separate
/// addVideoFrameSink and addVideoFrameNativeSink methods.
/// </summary>
public interface IVideoFrameNativeSink
{
	void onVideoframeUpdated(long yptr, int yStride, long uptr, int uStride, long vptr, int vStride, int width, int height);

	void onVideoTextureUpdated(long texture, int width, int height);
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
internal struct IUpgradeViewModelSinkCsCppImpl
{
	private long _native;
}

public interface IUpgradeViewModelNative
{
	void init();

	void clean();

	void addSink(IUpgradeViewModelSink sink);

	void removeSink(IUpgradeViewModelSink sink);

	void onSyncUpgradingResult(EUpgradingResult status);

	void resetUpgradingResult();

	/// <summary>
	/// Received and total sizes arrive as strings, not numbers.
	/// </summary>
	void onSyncUpgradingProcess(string recvSize, string totalSize);
}

public interface ITsViewLaoutControlViewModelNative
{
	void init();

	void clean();

	void addSink(ITsViewLaoutControlViewModelSink sink);

	void removeSink(ITsViewLaoutControlViewModelSink sink);

	EHostMeetingLayoutType getCurrentMeetingLayoutType();

	List<EHostMeetingLayoutType> getMeetingViewLayoutTypeList();

	/// <summary>
	/// The byte-sized bool result reports whether the layout change was accepted.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	bool selectMeetingLayout(EHostMeetingLayoutType type);

	void enterViewMode();

	void leaveViewMode();

	[return: MarshalAs(UnmanagedType.U1)]
	bool isShowAllParticipants();
}

public interface ITsRoomInviteByCompanyViewModelNative
{
	void addSink(ITsRoomInviteByCompanyViewModelSink sink);

	void removeSink(ITsRoomInviteByCompanyViewModelSink sink);

	void init();

	void clean();

	/// <summary>
	/// Contacts are identified by 64-bit person ids.
	/// </summary>
	void invite(List<long> personIds);

	void search(string keyword);

	[return: MarshalAs(UnmanagedType.U1)]
	bool getIsAllowInvite();

	/// <summary>
	/// Paged read: index and length pick a slice of the current search results, whose size the
	/// sink's onSearchResultReady reports.
	/// </summary>
	List<ITsInviteContactViewModel> getSearchResultList(int index, int length);
}

public interface ITsThumbnailViewModelNative
{
	void init();

	void clean();

	void addSink(ITsThumbnailViewModelSink sink);

	void removeSink(ITsThumbnailViewModelSink sink);

	IViewPortViewModel getThumbnailViewPort();

	EIconPosition getPosition();

	EIconSize getSize();

	[return: MarshalAs(UnmanagedType.U1)]
	bool getIsVisible();

	void setIsVisible([MarshalAs(UnmanagedType.U1)] bool isVisible);

	void setPosition(EIconPosition position);

	void setSize(EIconSize size);

	[return: MarshalAs(UnmanagedType.U1)]
	bool getEnable();

	/// <summary>
	/// Takes the cell size as doubles, unlike the int bounds used by view ports.
	/// </summary>
	void setActiveCellSize(double width, double height);
}

public interface ITsRoomInviteByEmailViewModelNative
{
	void addSink(ITsRoomInviteByEmailViewModelSink sink);

	void removeSink(ITsRoomInviteByEmailViewModelSink sink);

	void init();

	void clean();

	string getSubject();

	string getContent();

	void invite(List<string> emailList);

	void search(string keyword);

	[return: MarshalAs(UnmanagedType.U1)]
	bool getIsAllowInvite();

	[return: MarshalAs(UnmanagedType.U1)]
	bool getEmailInvitationRenderReady();

	/// <summary>
	/// Same paged read as the company invite model: index and length select a window of the
	/// results.
	/// </summary>
	List<ITsInviteContactViewModel> getSearchResultList(int index, int length);

	/// <summary>
	/// Returns nothing, so template text can only reach the caller later, through getSubject,
	/// getContent or the sink callbacks.
	/// </summary>
	void getEmailTemplateAsync();
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
internal struct IViewPortViewModelSinkCsCppImpl
{
	private long _native;
}

public interface IViewPortViewModelNative
{
	void init();

	void clean();

	IParticipantViewModel getViewPortParticiant();

	[return: MarshalAs(UnmanagedType.U1)]
	bool hasVideo();

	string getDebugText();

	string getSimpleMediaInfo();

	void addSink(IViewPortViewModelSink sink);

	/// <summary>
	/// Three sink lists are kept apart: view-port state, decoded video frames, and native frame
	/// sinks, each with its own remove method.
	/// </summary>
	void addVideoFrameSink(IVideoFrameSink sink);

	void addVideoFrameNativeSink(IVideoFrameNativeSink sink);

	void removeSink(IViewPortViewModelSink sink);

	void removeVideoFrameSink(IVideoFrameSink sink);

	void removeVideoFrameNativeSink(IVideoFrameNativeSink sink);

	/// <summary>
	/// Pixel rectangle of the on-screen area given by its origin and size.
	/// </summary>
	void updateBounds(int x, int y, int width, int height);

	int getFrameWidth();

	int getFrameHeight();

	void reset();

	void setTransToken(string transToken);
}

public interface ITsRoomInviteByCompanyViewModelSink
{
	void onIsAllowInviteUpdated([MarshalAs(UnmanagedType.U1)] bool isAllowInvite);

	/// <summary>
	/// count is the size of the ready result set, used to bound getSearchResultList reads.
	/// </summary>
	void onSearchResultReady(int count);
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
internal struct ITsRoomInviteByCompanyViewModelSinkCsCppImpl
{
	private long _native;
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
internal struct ITsViewLaoutControlViewModelSinkCsCppImpl
{
	private long _native;
}

public interface ITsViewLaoutControlViewModelSink
{
	void onMeetingLayoutModeChanged(EHostMeetingLayoutType env);

	void onViewLayoutTypeListUpdated();

	void onSelectMeetingLayoutError();

	void onNetworkConnectedStatusUpdated([MarshalAs(UnmanagedType.U1)] bool status);
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
internal struct ITsRoomInviteByEmailViewModelSinkCsCppImpl
{
	private long _native;
}

public interface ITsRoomInviteByEmailViewModelSink
{
	void onSubjectUpdated(string subject);

	void onContentUpdated(string content);

	void onIsAllowInviteUpdated([MarshalAs(UnmanagedType.U1)] bool isAllowInvite);

	void onGetEmailInvitationRenderFailed();

	void onEmailInvitationRenderReadyUpdated([MarshalAs(UnmanagedType.U1)] bool emailInvitationRenderReady);

	void onSearchResultReady(int count);
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
internal struct ITsThumbnailViewModelSinkCsCppImpl
{
	private long _native;
}

public interface ITsThumbnailViewModelSink
{
	void onThumbnailViewPortUpdated(IViewPortViewModel viewport);

	void onSizeUpdated(EIconSize size);

	void onPositionUpdated(EIconPosition position);

	void onIsVisibleUpdated([MarshalAs(UnmanagedType.U1)] bool isVisible);

	void onEnableUpdated([MarshalAs(UnmanagedType.U1)] bool enable);

	void onNoNetworkConnection();

	void onAdjustFailed();
}

public interface IUiDispatchOperation
{
	/// <summary>
	/// The bool comes back as one byte, per U1.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	bool invoke();
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
internal struct IWhiteboardViewModelSinkCsCppImpl
{
	private long _native;
}

public interface IWhiteboardViewModelSink
{
	/// <summary>
	/// Returns an int to the native caller, unlike the other sink callbacks, which return void.
	/// </summary>
	int onOpenWhiteboard(string meetingId);

	void onCloseWhiteboard();

	void onParticipantChange();

	void onWhiteboardLDChanged([MarshalAs(UnmanagedType.U1)] bool isEnbale);

	void onPlatformTokenRefresh();

	void onReady();
}

public interface IViewPortViewModelSink
{
	void onVideoStateUpdated([MarshalAs(UnmanagedType.U1)] bool isVideoOn);

	void onVideoUpdated([MarshalAs(UnmanagedType.U1)] bool hasVideo);

	void onFirstFrameUpdated();

	void onFrameSizeChanged(int width, int height);
}

public interface IUpgradeViewModelSink
{
	void onVerifyUpgradeInfo(EVerifyUpgradeResult controllerStatus, EVerifyUpgradeResult hostStatus, EForceUpgradeReason hostReason);

	void onSyncUpgradingStatus(EUpgradingStatus status);

	void onSyncUpgradingResult(EUpgradingResult status);

	void onSyncUpgradingProcess(string recvSize, string totalSize);

	void onUpdateFinalUpgradeResult(ERemoteUpgradeStatus status, ERemoteUpgradeFailedReason reason);
}

public interface IWhiteboardViewModelNative
{
	void init();

	void clean();

	IViewPortViewModel getSharingViewPort();

	/// <summary>
	/// Returns an int result rather than void.
	/// </summary>
	int openWhiteboard();

	void closeWhiteboard();

	void addSink(IWhiteboardViewModelSink sink);

	void removeSink(IWhiteboardViewModelSink sink);

	[return: MarshalAs(UnmanagedType.U1)]
	bool isWhiteboardLDEnable();

	/// <summary>
	/// Builds the whiteboard address from a meeting id and a language string.
	/// </summary>
	string getWhiteboardUrl(string meetingId, string language);

	/// <summary>
	/// The ...ObjectForWb getters hand data to the whiteboard as strings.
	/// </summary>
	string getParticipantListObjectForWb();

	string getLocalParticipantObjectForWb();

	string getViewStatusObjectForWb([MarshalAs(UnmanagedType.U1)] bool isViewOnly);

	string getUrlObjectForWb();

	string getTokenObjectForWb();

	/// <summary>
	/// onLoaded, onError and onMessage are called into the model to report whiteboard events;
	/// errorCode is a 64-bit value.
	/// </summary>
	void onLoaded();

	void onError(long errorCode);

	void onMessage(string message);
}
