/*
 * Wraps an IDebugPanelViewModel source behind the same interface, passing its debug-panel calls
 * straight to that source and turning the source's sink callbacks into .NET events. A private sink
 * object is registered with the source on construction or through SetViewModelSource. When the
 * source calls onShowMediaInfo on that sink, the sink calls raise_OnShowMediaInfo, which fires the
 * OnShowMediaInfo event. m_source and m_delegate are the shared state: the forwarding methods read
 * m_source, while Dispose goes through ReleaseSource to unregister m_delegate and clean the
 * source.
 */
using DranoNex;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace DranoNex.ViewModels
{
	public class DebugPanelViewModel : System.ComponentModel.INotifyPropertyChanged, IDebugPanelViewModel, System.IDisposable
	{
		/// <summary>
		/// Carries source callbacks back to the owning view model through a strong reference. If
		/// the source keeps the sink, the view model stays reachable through it.
		/// </summary>
		private class DebugPanelViewModelSink : IDebugPanelViewModelSink, System.IDisposable
		{
			private DebugPanelViewModel m_viewModel;

			public DebugPanelViewModelSink(DebugPanelViewModel viewModel)
			{
				m_viewModel = viewModel;
			}

			/// <summary>
			/// Handlers run synchronously on whatever thread the source calls this from. Once this
			/// sink has been disposed, m_viewModel is null and a callback here throws
			/// NullReferenceException.
			/// </summary>
			public virtual void onShowMediaInfo(EMediaInfoDisplayMode mode)
			{
				m_viewModel.raise_OnShowMediaInfo(mode);
				// Keeps the sink reachable until forwarding has returned, so it is not collected
				// while the callback is still running.
				GC.KeepAlive(this);
			}

			/// <summary>
			/// Only drops the back-reference to the view model. It does not unregister the sink
			/// from the source.
			/// </summary>
			protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
			{
				if (disposing)
				{
					m_viewModel = null;
				}
			}

			public void Dispose()
			{
				Dispose(disposing: true);
				GC.SuppressFinalize(this);
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// Multicast list behind PropertyChanged. It is null while no handler is attached.
		/// </summary>
		private PropertyChangedEventHandler m_propertyChanged;

		/// <summary>
		/// Multicast list behind OnShowMediaInfo. It is null when no handler is attached, which
		/// raise_OnShowMediaInfo checks for.
		/// </summary>
		private IDebugPanelViewModel.OnShowMediaInfoDelegate m_onShowMediaInfo;

		/// <summary>
		/// The sink currently registered with m_source. ReleaseSource and SetViewModelSource pass
		/// this exact object to removeSink, so replacing it without unregistering first leaves the
		/// old one registered.
		/// </summary>
		private DebugPanelViewModelSink m_delegate;

		/// <summary>
		/// Target of the forwarding methods and the holder of the sink registration.
		/// </summary>
		private IDebugPanelViewModel m_source;

		/// <summary>
		/// Wraps a caller-supplied source. Because m_source starts null, SetViewModelSource skips
		/// the removal step and only registers a new sink.
		/// </summary>
		public DebugPanelViewModel(IDebugPanelViewModel source)
		{
			SetViewModelSource(source);
		}

		/// <summary>
		/// Creates its own source through the static factory and registers a sink. These are the
		/// same steps SetViewModelSource takes, minus the removal.
		/// </summary>
		public DebugPanelViewModel()
		{
			IDebugPanelViewModel debugPanelViewModel = DranoNex.IDebugPanelViewModel.createInstance();
			GC.KeepAlive(this);
			m_source = debugPanelViewModel;
			DebugPanelViewModelSink debugPanelViewModelSink = new DebugPanelViewModelSink(this);
			m_delegate = debugPanelViewModelSink;
			// Registration is the last step, so the source can only call back once m_source and
			// m_delegate are both set.
			m_source.addSink(debugPanelViewModelSink);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Order matters here: the sink is unregistered before clean() so the engine cannot call
		/// back into this view model while it tears down. m_delegate must still hold the same sink
		/// object that was passed to addSink, or the engine keeps the registration. Afterwards
		/// m_source is null, so any later forwarding call on this instance throws
		/// NullReferenceException, and a second Dispose does nothing.
		/// </summary>
		private void ReleaseSource()
		{
			if (m_source == null)
			{
				return;
			}
			m_source.removeSink(m_delegate);
			m_delegate = null;
			m_source.clean();
			m_source = null;
		}

		/// <summary>
		/// Init and init, and Clean and clean, reach the same source calls. Clean leaves the sink
		/// registered, so the source may still raise callbacks after it, unlike after
		/// ReleaseSource.
		/// </summary>
		public virtual void Init()
		{
			m_source.init();
			// GC.KeepAlive(this) after each forwarded call keeps this wrapper reachable until the
			// source call has returned.
			GC.KeepAlive(this);
		}

		public virtual void Clean()
		{
			m_source.clean();
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Every call removes the earlier sink from the earlier source, then creates and registers
		/// a fresh sink and overwrites m_delegate. source must be non-null, or addSink throws
		/// NullReferenceException.
		/// </summary>
		public virtual void SetViewModelSource(IDebugPanelViewModel source)
		{
			if (m_source != null && m_delegate != null)
			{
				m_source.removeSink(m_delegate);
			}
			// The earlier source is unregistered from but not cleaned here, unlike in
			// ReleaseSource.
			m_source = source;
			DebugPanelViewModelSink debugPanelViewModelSink = new DebugPanelViewModelSink(this);
			m_delegate = debugPanelViewModelSink;
			m_source.addSink(debugPanelViewModelSink);
			GC.KeepAlive(this);
		}

		public virtual event PropertyChangedEventHandler PropertyChanged
		{
			// Synchronized locks on this instance, so concurrent subscribes and unsubscribes
			// cannot lose an update to m_propertyChanged. Delegate.Combine with a null list
			// returns value itself, and Delegate.Remove of the last handler returns null.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_propertyChanged = (PropertyChangedEventHandler)System.Delegate.Combine(m_propertyChanged, value);
				GC.KeepAlive(this);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_propertyChanged = (PropertyChangedEventHandler)System.Delegate.Remove(m_propertyChanged, value);
				GC.KeepAlive(this);
			}
		}

		[SpecialName]
		protected virtual void raise_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			m_propertyChanged?.Invoke(sender, e);
		}

		/// <summary>
		/// Uses the same locking and combine rules as PropertyChanged. Handlers receive the mode
		/// the source passed to the sink.
		/// </summary>
		public virtual event IDebugPanelViewModel.OnShowMediaInfoDelegate OnShowMediaInfo
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_onShowMediaInfo = (IDebugPanelViewModel.OnShowMediaInfoDelegate)System.Delegate.Combine(m_onShowMediaInfo, value);
				GC.KeepAlive(this);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_onShowMediaInfo = (IDebugPanelViewModel.OnShowMediaInfoDelegate)System.Delegate.Remove(m_onShowMediaInfo, value);
				GC.KeepAlive(this);
			}
		}

		[SpecialName]
		protected virtual void raise_OnShowMediaInfo(EMediaInfoDisplayMode mode)
		{
			m_onShowMediaInfo?.Invoke(mode);
		}

		public virtual void init()
		{
			m_source.init();
			GC.KeepAlive(this);
		}

		public virtual void clean()
		{
			m_source.clean();
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Registers an extra sink directly on the source. This class keeps no record of it, so
		/// ReleaseSource does not remove it and the caller must call removeSink.
		/// </summary>
		public virtual void addSink(IDebugPanelViewModelSink sink)
		{
			m_source.addSink(sink);
			GC.KeepAlive(this);
		}

		public virtual void removeSink(IDebugPanelViewModelSink sink)
		{
			m_source.removeSink(sink);
			GC.KeepAlive(this);
		}

		public virtual System.Collections.Generic.List<RoomsEnvironmentItem> getEnvironmentTypes()
		{
			// Getters return whatever the source returns, with no caching here, so every call
			// reaches the source again.
			System.Collections.Generic.List<RoomsEnvironmentItem> result = m_source.getEnvironmentTypes();
			GC.KeepAlive(this);
			return result;
		}

		public virtual void setEnvironmentSelectedItem(EEnvType envType, string selectedItem)
		{
			m_source.setEnvironmentSelectedItem(envType, selectedItem);
			GC.KeepAlive(this);
		}

		public virtual void addEnvironment(string strJson)
		{
			// The JSON text goes through unparsed; any format errors surface from the source.
			m_source.addEnvironment(strJson);
			GC.KeepAlive(this);
		}

		public virtual string getCodeBranch()
		{
			string result = m_source.getCodeBranch();
			GC.KeepAlive(this);
			return result;
		}

		public virtual string getHostVersion()
		{
			string result = m_source.getHostVersion();
			GC.KeepAlive(this);
			return result;
		}

		public virtual void setAvatarCache(int count)
		{
			// No range check is made here; zero or negative counts reach the source unchanged.
			m_source.setAvatarCache(count);
			GC.KeepAlive(this);
		}

		public virtual void sendLogViaFileStack()
		{
			m_source.sendLogViaFileStack();
			GC.KeepAlive(this);
		}

		public virtual void sendLogViaEmail()
		{
			m_source.sendLogViaEmail();
			GC.KeepAlive(this);
		}

		public virtual void showLogFolder()
		{
			m_source.showLogFolder();
			GC.KeepAlive(this);
		}

		public virtual void sendAudioFiles()
		{
			m_source.sendAudioFiles();
			GC.KeepAlive(this);
		}

		public virtual void simulationCrash(ECrashType crashType)
		{
			m_source.simulationCrash(crashType);
			GC.KeepAlive(this);
		}

		public virtual void simulationAnr()
		{
			m_source.simulationAnr();
			GC.KeepAlive(this);
		}

		/// <summary>
		/// The U1 marshaling attributes on bool parameters and returns mark a one-byte boolean for
		/// interop. They do not change how managed callers use these methods.
		/// </summary>
		public virtual void enableSenstive([MarshalAs(UnmanagedType.U1)] bool issenstive)
		{
			m_source.enableSenstive(issenstive);
			GC.KeepAlive(this);
		}

		public virtual void sendFeedBackCustomMsg(string strMsg)
		{
			m_source.sendFeedBackCustomMsg(strMsg);
			GC.KeepAlive(this);
		}

		public virtual void sendReportIssue(string strMsg, EReportIssueType reportType)
		{
			m_source.sendReportIssue(strMsg, reportType);
			GC.KeepAlive(this);
		}

		public virtual void setUpdatePasscode(int nMinute)
		{
			// nMinute reaches the source unchecked, including zero or negative values.
			m_source.setUpdatePasscode(nMinute);
			GC.KeepAlive(this);
		}

		public virtual void joinMeeting(string strMeetingID)
		{
			m_source.joinMeeting(strMeetingID);
			GC.KeepAlive(this);
		}

		public virtual void leaveMeeting()
		{
			m_source.leaveMeeting();
			GC.KeepAlive(this);
		}

		public virtual void startHDMISharing()
		{
			m_source.startHDMISharing();
			GC.KeepAlive(this);
		}

		public virtual void setPtzMockEnable([MarshalAs(UnmanagedType.U1)] bool enable)
		{
			m_source.setPtzMockEnable(enable);
			GC.KeepAlive(this);
		}

		public virtual void setPtzPanEnable([MarshalAs(UnmanagedType.U1)] bool enable)
		{
			m_source.setPtzPanEnable(enable);
			GC.KeepAlive(this);
		}

		public virtual void setPtzTiltEnable([MarshalAs(UnmanagedType.U1)] bool enable)
		{
			m_source.setPtzTiltEnable(enable);
			GC.KeepAlive(this);
		}

		public virtual void setPtzZoomEnable([MarshalAs(UnmanagedType.U1)] bool enable)
		{
			m_source.setPtzZoomEnable(enable);
			GC.KeepAlive(this);
		}

		public virtual void setAutoFrameEnable([MarshalAs(UnmanagedType.U1)] bool enable)
		{
			m_source.setAutoFrameEnable(enable);
			GC.KeepAlive(this);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool isProductionEnv()
		{
			bool result = m_source.isProductionEnv();
			GC.KeepAlive(this);
			return result;
		}

		public virtual void joinWebinar()
		{
			m_source.joinWebinar();
			GC.KeepAlive(this);
		}

		public virtual void setAecDumpEnable([MarshalAs(UnmanagedType.U1)] bool enable)
		{
			m_source.setAecDumpEnable(enable);
			GC.KeepAlive(this);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool getIsEnableAutoAdjustResolution()
		{
			bool result = m_source.getIsEnableAutoAdjustResolution();
			GC.KeepAlive(this);
			return result;
		}

		public virtual void setIsEnableAutoAdjustResolution([MarshalAs(UnmanagedType.U1)] bool enable)
		{
			m_source.setIsEnableAutoAdjustResolution(enable);
			GC.KeepAlive(this);
		}

		public virtual void setIsShowSoftPhoneDebugInfo([MarshalAs(UnmanagedType.U1)] bool show)
		{
			m_source.setIsShowSoftPhoneDebugInfo(show);
			GC.KeepAlive(this);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool getIsShowSoftPhoneDebugInfo()
		{
			bool result = m_source.getIsShowSoftPhoneDebugInfo();
			GC.KeepAlive(this);
			return result;
		}

		public virtual void switchRoomsDisplaysModel(ERoomsModelType model)
		{
			m_source.switchRoomsDisplaysModel(model);
			GC.KeepAlive(this);
		}

		public virtual void edrSaveTestConfig(string strJson)
		{
			m_source.edrSaveTestConfig(strJson);
			GC.KeepAlive(this);
		}

		public virtual void sendCcError()
		{
			m_source.sendCcError();
			GC.KeepAlive(this);
		}

		/// <summary>
		/// No range check is made here; zero or negative sizes reach the source unchanged.
		/// </summary>
		public virtual void setZipPackageVolumesSize(int volumesSizeInMB)
		{
			m_source.setZipPackageVolumesSize(volumesSizeInMB);
			GC.KeepAlive(this);
		}

		public virtual void setTreatNoiseAsEcho([MarshalAs(UnmanagedType.U1)] bool noiseAsEcho)
		{
			m_source.setTreatNoiseAsEcho(noiseAsEcho);
			GC.KeepAlive(this);
		}

		public virtual void setSfuAgcEnable([MarshalAs(UnmanagedType.U1)] bool enable)
		{
			m_source.setSfuAgcEnable(enable);
			GC.KeepAlive(this);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool getSfuAgcEnable()
		{
			bool result = m_source.getSfuAgcEnable();
			GC.KeepAlive(this);
			return result;
		}

		public virtual void setSfuNsEnable([MarshalAs(UnmanagedType.U1)] bool enable)
		{
			m_source.setSfuNsEnable(enable);
			GC.KeepAlive(this);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool getSfuNsEnable()
		{
			bool result = m_source.getSfuNsEnable();
			GC.KeepAlive(this);
			return result;
		}

		public virtual void setKrispEnable([MarshalAs(UnmanagedType.U1)] bool enable)
		{
			m_source.setKrispEnable(enable);
			GC.KeepAlive(this);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool getKrispEnable()
		{
			bool result = m_source.getKrispEnable();
			GC.KeepAlive(this);
			return result;
		}

		public virtual void setWebrtcNsEnable([MarshalAs(UnmanagedType.U1)] bool enable)
		{
			m_source.setWebrtcNsEnable(enable);
			GC.KeepAlive(this);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool getWebrtcNsEnable()
		{
			bool result = m_source.getWebrtcNsEnable();
			GC.KeepAlive(this);
			return result;
		}

		public virtual void setWebrtcAecEnable([MarshalAs(UnmanagedType.U1)] bool enable)
		{
			m_source.setWebrtcAecEnable(enable);
			GC.KeepAlive(this);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool getWebrtcAecEnable()
		{
			bool result = m_source.getWebrtcAecEnable();
			GC.KeepAlive(this);
			return result;
		}

		public virtual void setWebrtcAgcEnable([MarshalAs(UnmanagedType.U1)] bool enable)
		{
			m_source.setWebrtcAgcEnable(enable);
			GC.KeepAlive(this);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool getWebrtcAgcEnable()
		{
			bool result = m_source.getWebrtcAgcEnable();
			GC.KeepAlive(this);
			return result;
		}

		public virtual void setWebrtcEqEnable([MarshalAs(UnmanagedType.U1)] bool enable)
		{
			m_source.setWebrtcEqEnable(enable);
			GC.KeepAlive(this);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool getWebrtcEqEnable()
		{
			bool result = m_source.getWebrtcEqEnable();
			GC.KeepAlive(this);
			return result;
		}

		public virtual void setIgnoreCloudConfig([MarshalAs(UnmanagedType.U1)] bool enable)
		{
			m_source.setIgnoreCloudConfig(enable);
			GC.KeepAlive(this);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool getIgnoreCloudConfig()
		{
			bool result = m_source.getIgnoreCloudConfig();
			GC.KeepAlive(this);
			return result;
		}

		public virtual void setEnableVideoShare([MarshalAs(UnmanagedType.U1)] bool enable)
		{
			m_source.setEnableVideoShare(enable);
			GC.KeepAlive(this);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool getEnableVideoShare()
		{
			bool result = m_source.getEnableVideoShare();
			GC.KeepAlive(this);
			return result;
		}

		public virtual void setAndonContextId(string contextId)
		{
			m_source.setAndonContextId(contextId);
			GC.KeepAlive(this);
		}

		public virtual void startAndonTrace()
		{
			m_source.startAndonTrace();
			GC.KeepAlive(this);
		}

		public virtual void stopAndonTrace()
		{
			m_source.stopAndonTrace();
			GC.KeepAlive(this);
		}

		public virtual void setAndonDataValid([MarshalAs(UnmanagedType.U1)] bool valid)
		{
			m_source.setAndonDataValid(valid);
			GC.KeepAlive(this);
		}

		public virtual void webinarStatusChange4Debug(string status)
		{
			m_source.webinarStatusChange4Debug(status);
			GC.KeepAlive(this);
		}

		public virtual void setSharedAudioWithBeldavoMusicAttr([MarshalAs(UnmanagedType.U1)] bool enable)
		{
			m_source.setSharedAudioWithBeldavoMusicAttr(enable);
			GC.KeepAlive(this);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool getSharedAudioWithBeldavoMusicAttr()
		{
			bool result = m_source.getSharedAudioWithBeldavoMusicAttr();
			GC.KeepAlive(this);
			return result;
		}

		public virtual void setSharedAudioWithRnNoiseAttr([MarshalAs(UnmanagedType.U1)] bool enable)
		{
			m_source.setSharedAudioWithRnNoiseAttr(enable);
			GC.KeepAlive(this);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool getSharedAudioWithRnNoiseAttr()
		{
			bool result = m_source.getSharedAudioWithRnNoiseAttr();
			GC.KeepAlive(this);
			return result;
		}

		public virtual void setEchoLeakEnable([MarshalAs(UnmanagedType.U1)] bool enable)
		{
			m_source.setEchoLeakEnable(enable);
			GC.KeepAlive(this);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool getEchoLeakEnable()
		{
			bool result = m_source.getEchoLeakEnable();
			GC.KeepAlive(this);
			return result;
		}

		public virtual void setHardwareNetworkStatusMockForAt([MarshalAs(UnmanagedType.U1)] bool isMock)
		{
			m_source.setHardwareNetworkStatusMockForAt(isMock);
			GC.KeepAlive(this);
		}

		public virtual void setFullHdVideoEnable([MarshalAs(UnmanagedType.U1)] bool enable)
		{
			m_source.setFullHdVideoEnable(enable);
			GC.KeepAlive(this);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool getFullHdVideoEnable()
		{
			bool result = m_source.getFullHdVideoEnable();
			GC.KeepAlive(this);
			return result;
		}

		/// <summary>
		/// The mode is a plain int passed through unchecked. Valid values are whatever the source
		/// accepts.
		/// </summary>
		public virtual void setAutoMakeEchoMode(int mode)
		{
			m_source.setAutoMakeEchoMode(mode);
			GC.KeepAlive(this);
		}

		public virtual int getAutoMakeEchoMode()
		{
			int result = m_source.getAutoMakeEchoMode();
			GC.KeepAlive(this);
			return result;
		}

		public virtual void mockRebootOS()
		{
			m_source.mockRebootOS();
			GC.KeepAlive(this);
		}

		/// <summary>
		/// With disposing false nothing is released, because m_source and m_delegate are managed
		/// objects that may already have been finalized.
		/// </summary>
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				ReleaseSource();
			}
		}

		public void Dispose()
		{
			Dispose(disposing: true);
			// Release has already run, so the runtime is told to skip any finalizer for this
			// instance.
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}
	}
}
