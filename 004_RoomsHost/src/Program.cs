using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using DranoNex;
using RoomsHost.Common.Helpers;
using RoomsHost.Common.Services;
using RoomsHost.Provider;
using RoomsHost.Service;
using static RoomsHost.Service.ServiceCenter;
using RoomsHost.Utils;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.Windows;
namespace RoomsHost;

internal class Program
{
	private const string MUTEX_GUID = "C1015977-21EB-4155-A54E-83E254D1C3EB";

	[STAThread]
	private static void Main(string[] arg)
	{
		ExceptionInfo.StartupDateTime = DateTime.UtcNow;
		ExceptionInfo.StartupDwmProcessId = ProscessHelper.DwmProcess?.Id ?? (-1);
		LogTransInfo logTransInfo = new LogTransInfo();
		List<string> dllInfo = AssemblyInfoHelper.GetDllInfo();
		OSApplicationEventLogHelper.Init(arg, AssemblyInfoHelper.AppVersionInfo);
		using Mutex mutex = new Mutex(initiallyOwned: false, "C1015977-21EB-4155-A54E-83E254D1C3EB");
		bool flag = false;
		try
		{
			// Zero timeout: a second copy does not wait for the first to exit, it logs a warning
			// and returns at once.
			flag = mutex.WaitOne(0);
		}
		catch (AbandonedMutexException)
		{
			// A previous owner died without releasing the mutex; the wait still grants ownership,
			// so this copy proceeds as the single instance.
			flag = true;
		}
		if (flag)
		{
			try
			{
				string documentsPath = RoomsHostManagerService.DocumentsPath;
				// Log.Instance is created only after the mutex is won; before this point only the
				// OS event log helper can record anything, which is why the else branch uses it.
				Log.Instance = new RoomsLogger(documentsPath);
				Log.Instance.Info("Start", logTransInfo);
				OSApplicationEventLogHelper.PrintInitProcessLog(logTransInfo);
				Log.Instance.Info("RoomsHost Env IsProuction==True" + $",RoomsHost.Common IsProuction={Global.IsProductionBuild}", logTransInfo);
				Log.Instance.Info("Application,ParentProcessName=" + OSApplicationEventLogHelper.ParentProcessName + ",StartFrom=" + OSApplicationEventLogHelper.StartFrom, logTransInfo);
				Log.Instance.Info("[Time]Local Time:" + DateTimeUtil.GetNowLocalTimeStamp(), logTransInfo);
				Log.Instance.Info("[Time]Utc Time:" + DateTimeUtil.GetNowUtcTimeStamp(), logTransInfo);
				foreach (string item in dllInfo)
				{
					Log.Instance.Info(item, logTransInfo);
				}
				Log.Instance.Info("documentsPath=" + documentsPath, logTransInfo);
				OSApplicationEventLogHelper.LogInfo("Launch Rooms", OSApplicationEventLogType.RoomsHost);
				Log.Instance.Info("BaseDirectory=" + Global.BaseDirectory, logTransInfo);
				Log.Instance.Info($"IsWindowTopMost={Global.IsReleaseMode}", logTransInfo);
				Global.CurrentWebview2Verison = IRoomWebViewInstallManager.createInstance().getCurrentWebViewVersion();
				Log.Instance.Info("CurrentWebview2Verison=" + Global.CurrentWebview2Verison, logTransInfo);
				ProviderCenter.Init();
				Log.Instance.Info("ProviderCenter init End", logTransInfo);
				CacheHelper.Instance.IsEnableAutoAdjustResolution = RoomsHostManagerService.IsEnableAutoAdjustResolution;
				Log.Instance.Info($"IsEnableAutoAdjustResolution={CacheHelper.Instance.IsEnableAutoAdjustResolution}", logTransInfo);
				RoomsHostManagerService.Init(RoomsHostManagerService.IsEnvConfigChanged);
				BootstraplService.Init();
				Log.Instance.Info("RoomsHostManager init End", logTransInfo);
				RoomsBackgroundService.InitBackgroundImageControl(logTransInfo);
				HostSplashManager.Init();
				Log.Instance.Info("HostSplashManager init End", logTransInfo);
				HostSplashManager.ShowAll(logTransInfo);
				Log.Instance.Info("HostSplashManager ShowAll End", logTransInfo);
				Log.Instance.Info("SegmentAnalytics init end", logTransInfo);
				if (!RoomsHostManagerService.IsEnvConfigChanged)
				{
					RoomsHostManagerService.SaveDebugConfig("");
				}
				App app = new App();
				app.InitializeComponent();
				// Blocks until the WPF application shuts down, so the mutex stays held for the
				// whole lifetime of the UI.
				app.Run();
				Log.Instance.Info("End", logTransInfo);
			}
			finally
			{
				// Runs only on the ownership path, so ReleaseMutex is never called by a copy that
				// did not acquire it.
				mutex.ReleaseMutex();
			}
		}
		else
		{
			Process currentProcess = Process.GetCurrentProcess();
			// Excludes this process so the warning lists only the other running copies, e.g.
			// "Id=1234|Id=5678".
			string arg2 = string.Join("|", (from p in Process.GetProcessesByName(currentProcess.ProcessName)
				where p.Id != currentProcess.Id
				select p).ToList().Select((Process p) => $"Id={p.Id}"));
			OSApplicationEventLogHelper.LogWarn("Another Rooms(" + arg2 + ") is already running.", OSApplicationEventLogType.RoomsHost);
		}
	}
}
