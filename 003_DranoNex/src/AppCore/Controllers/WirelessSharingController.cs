/*
 * Holds a pointer to a native wireless-sharing controller and frees it through
 * ReleaseNativeResources, which Release and both Dispose branches call.
 */
using System;
using System.Runtime.InteropServices;
using NativeLayouts;

namespace Ixvalin.Controllers
{
	public partial class WirelessSharingController : IModel, IDisposable
	{
		private unsafe NativeWirelessSharingController* m_nativeController;

		private void Release()
		{
			ReleaseNativeResources();
		}

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				ReleaseNativeResources();
			}
			else
			{
				ReleaseNativeResources();
			}
		}

		public void Dispose()
		{
			// KeepAlive keeps this object reachable until the native release returns.
			Dispose(disposing: true);
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}
	}
}
