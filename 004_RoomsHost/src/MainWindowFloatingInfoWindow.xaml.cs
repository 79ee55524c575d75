/*
 * Runs a floating overlay window for a MainWindow on a dedicated floating-info dispatcher thread.
 * The static helpers move creation, Show, Close and display binding onto that dispatcher. Show and
 * Close then register or remove the window in the owner's sub-window list from the calling thread.
 * OnInitialize and OnClean branch on whether the owner is the main-monitor window: the main window
 * swaps a feedback panel as the display mode changes, and other windows host a screen mirror
 * container. The upgrade, loading spinner and emoji containers are set up and torn down in both
 * cases.
 */
using System.Windows;
using System.Windows.Threading;
using CommunityToolkit.Mvvm.Messaging;
using RoomsHost.Common.Data;
using RoomsHost.Common.Helpers;
using RoomsHost.Common.Managers;
using RoomsHost.Event;
using RoomsHost.UserControls;
using RoomsHost.UserControls.Base;
using RoomsHost.UserControls.BulletReaction;
using RoomsHost.UserControls.Feedback;
using RoomsHost.UserControls.LoadingContent;
using RoomsHost.UserControls.UpgradeContent;
using RoomsHost.Utils;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.Windows;
using RoomsHost.Views.Bases;
namespace RoomsHost;
public partial class MainWindowFloatingInfoWindow : RoomsWindowLifecycle
{
	public readonly MainWindow MainWindow;

	private ScreenMirrorContainer _screenMirrorContainer;

	/// <summary>
	/// UI members of this window belong to this dispatcher's thread, so each static helper wraps
	/// its work in Invoke, which blocks the caller until the delegate has run.
	/// </summary>
	private static Dispatcher FloatingUIDispatcher => RoomsDispatcherManager.FloatingInfoDispatcher.CurrentDispatcher;

	public static MainWindowFloatingInfoWindow CreateInstance(MainWindow mainWindow)
	{
		// Building the window inside Invoke ties it to the floating dispatcher's thread, and the
		// same dispatcher is then handed to the lifecycle base.
		return FloatingUIDispatcher.Invoke(() =>
		{
			MainWindowFloatingInfoWindow mainWindowFloatingInfoWindow = new MainWindowFloatingInfoWindow(mainWindow);
			mainWindowFloatingInfoWindow.SetMultiThreadingDispatcher(FloatingUIDispatcher);
			return mainWindowFloatingInfoWindow;
		});
	}

	public static void ShowWindow(LogTransInfo logTransInfo, MainWindow mainWindow, MainWindowFloatingInfoWindow mainWindowFloatingInfoWindow)
	{
		FloatingUIDispatcher.Invoke(delegate
		{
			mainWindowFloatingInfoWindow?.Show();
		});
		// Because Invoke is synchronous, Show has already finished when the window is registered
		// with MainWindow on the caller's thread.
		mainWindow.AddWpfSubWindow(mainWindowFloatingInfoWindow, WindowPriority.MainFloatingInfo, logTransInfo, isSyncAllWindows: true);
	}

	public static void CloseWindow(LogTransInfo logTransInfo, MainWindow mainWindow, MainWindowFloatingInfoWindow mainWindowFloatingInfoWindow)
	{
		FloatingUIDispatcher.Invoke(delegate
		{
			mainWindowFloatingInfoWindow?.Close();
		});
		// Close completes on the floating thread before the window is removed from MainWindow's
		// sub-window list.
		mainWindow.RemoveSubWindow(mainWindowFloatingInfoWindow, logTransInfo, isSyncAllWindows: true);
	}

	public static void BindDisplayInfo(MainWindowFloatingInfoWindow mainWindowFloatingInfoWindow, LogTransInfo logTransInfo, string deviceId)
	{
		FloatingUIDispatcher.Invoke(delegate
		{
			// A null window makes this a no-op.
			mainWindowFloatingInfoWindow?.BindDisplayInfo(logTransInfo, deviceId);
		});
	}

	public MainWindowFloatingInfoWindow(MainWindow mainWindow)
	{
		MainWindow = mainWindow;
		InitializeComponent();
		// Both data contexts are shared singletons, so the debug list and fps grid show those
		// instances' data.
		realtimeDebugList.DataContext = RealtimeDebugData.Instance;
		fpsGrid.DataContext = RoomsMoniter.Instance;
	}

	protected override void OnBindDisplayInfo(LogTransInfo logTransInfo, string deviceId)
	{
		// Each child control receives the same device id before the base class handles it.
		upgradeControl.BindDisplayInfo(logTransInfo, deviceId);
		loadingSpinnerContainer.BindDisplayInfo(logTransInfo, deviceId);
		EmojiContainer.BindDisplayInfo(logTransInfo, deviceId);
		base.OnBindDisplayInfo(logTransInfo, deviceId);
	}

	/// <summary>
	/// Display-mode handler, registered only on the main-monitor window when touch is supported. In
	/// touch mode it adds a single FeedbackPanel and returns early if one is already present, so
	/// existing content is not replaced. In other modes it removes the panel. The End log is
	/// written as soon as SetContentAsync returns, because its result is not awaited.
	/// </summary>
	private void SetFeedbackContent(object sender, RoomsEvent roomsEvent)
	{
		LogTransInfo logTransInfo = new LogTransInfo();
		bool isTouchMode = RoomsApplication.Instance.IsTouchMode;
		LogInfo($"isTouch={isTouchMode},Start", logTransInfo);
		if (isTouchMode)
		{
			if (feedbackControl.HasContent)
			{
				LogInfo($"feedbackControl.HasContent={feedbackControl.HasContent},Return", logTransInfo);
				return;
			}
			feedbackControl.SetContentAsync(logTransInfo, new FeedbackPanel());
			Log.Instance.Info("feedbackControl.SetContent,End", logTransInfo);
		}
		else
		{
			feedbackControl.RemoveContent(logTransInfo);
			LogInfo("feedbackControl.RemoveContent,End", logTransInfo);
		}
	}

	protected override void OnInitialize(LogTransInfo logTransInfo)
	{
		base.OnInitialize(logTransInfo);
		if (MainWindow == WindowManager.Instance.MainMonitorWindow)
		{
			if (Global.IsSupportTouchMode)
			{
				RoomsApplication.Instance.RegisterDisplayModeChanged(this, SetFeedbackContent);
			}
			LogInfo("Init MainWindowFloatingPanel Finish", logTransInfo);
		}
		else
		{
			// The mirror container exists only for non-main windows, so the field stays null on
			// the main window, which is why OnClean uses ?. on it.
			_screenMirrorContainer = new ScreenMirrorContainer();
			GridScreenMirror.Children.Add(_screenMirrorContainer);
			_screenMirrorContainer.Initialize(logTransInfo);
			LogInfo("Init SubWindowFloatingPanel Finish", logTransInfo);
		}
		upgradeControl.Initialize(logTransInfo);
		loadingSpinnerContainer.Initialize(logTransInfo);
		EmojiContainer.Initialize(logTransInfo);
	}

	protected override void OnClean(LogTransInfo logTransInfo)
	{
		if (MainWindow == WindowManager.Instance.MainMonitorWindow)
		{
			// Unregistration runs whether or not touch mode is supported.
			RoomsApplication.Instance.UnRegisterDisplayModeChanged(this);
			if (Global.IsSupportTouchMode)
			{
				feedbackControl.RemoveContent(logTransInfo);
			}
			LogInfo("Clean MainWindowFloatingPanel Finish", logTransInfo);
		}
		else
		{
			_screenMirrorContainer?.Clean(logTransInfo);
			LogInfo("Clean SubWindowFloatingPanel Finish", logTransInfo);
		}
		// These three containers are cleaned in both branches, and base cleanup runs last, the
		// reverse of OnInitialize, where base runs first.
		EmojiContainer.Clean(logTransInfo);
		upgradeControl.Clean(logTransInfo);
		loadingSpinnerContainer.Clean(logTransInfo);
		base.OnClean(logTransInfo);
	}
}
