using System;
using System.Runtime.InteropServices;
using NativeLayouts;

namespace Ixvalin.Controllers
{
	public partial class WirelessSharingController
	{
		public unsafe WirelessSharingController()
		{
			// Every method checks for a null pointer, so calls do nothing or return false when
			// none was created or after release.
			m_nativeController = NativeMethods.CreateWirelessSharingController();
		}

		~WirelessSharingController()
		{
			Dispose(disposing: false);
		}

		public unsafe void initialize()
		{
			if (m_nativeController != null)
			{
				NativeMethods.WirelessSharingInitialize(m_nativeController);
			}
			// Keeps this object reachable until the native call returns, so the finalizer cannot
			// release the controller mid-call.
			GC.KeepAlive(this);
		}

		public unsafe void clean()
		{
			if (m_nativeController != null)
			{
				NativeMethods.WirelessSharingClean(m_nativeController);
			}
			GC.KeepAlive(this);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool StartServer(WirelessSharingType type, [MarshalAs(UnmanagedType.U1)] bool support4K)
		{
			// False when there is no native controller.
			bool result = m_nativeController != null && NativeMethods.WirelessSharingStartServer(m_nativeController, type, support4K);
			GC.KeepAlive(this);
			return result;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool StopServer(WirelessSharingType type)
		{
			bool result = m_nativeController != null && NativeMethods.WirelessSharingStopServer(m_nativeController, type);
			GC.KeepAlive(this);
			return result;
		}

		public unsafe void Set4KSupport([MarshalAs(UnmanagedType.U1)] bool support4K)
		{
			if (m_nativeController != null)
			{
				NativeMethods.WirelessSharingSet4KSupport(m_nativeController, support4K);
			}
			GC.KeepAlive(this);
		}

		private unsafe void ReleaseNativeResources()
		{
			// The field is cleared before releasing, so a second call finds null and never
			// releases twice.
			NativeWirelessSharingController* nativeController = m_nativeController;
			m_nativeController = null;
			if (nativeController != null)
			{
				NativeMethods.ReleaseWirelessSharingController(nativeController);
			}
		}
	}
}
