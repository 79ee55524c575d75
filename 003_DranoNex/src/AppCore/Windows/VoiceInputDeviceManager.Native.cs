using System;
using NativeLayouts;

namespace Ixvalin.Windows
{
	public sealed partial class VoiceInputDeviceManager
	{
		public unsafe VoiceInputDeviceManager()
		{
			m_devicesDelegate = NativeMethods.CreateDevicesDelegate(this);
		}

		~VoiceInputDeviceManager()
		{
			Dispose(disposing: false);
		}

		public string GetActiveMicrophoneId()
		{
			string result = NativeMethods.GetActiveMicrophoneId();
			// Keeps this instance reachable until the native call has returned, so the finalizer
			// cannot release the delegate during the call.
			GC.KeepAlive(this);
			return result;
		}

		public string GetActiveMicrophoneName()
		{
			string result = NativeMethods.GetActiveMicrophoneName();
			GC.KeepAlive(this);
			return result;
		}

		private unsafe void ReleaseNativeResources()
		{
			Clean();
			NativeVoiceInputDevicesDelegate* devicesDelegate = m_devicesDelegate;
			// The field is cleared before the release, so a repeat call finds null and does not
			// release the same delegate twice.
			m_devicesDelegate = null;
			if (devicesDelegate != null)
			{
				NativeMethods.ReleaseDevicesDelegate(devicesDelegate);
			}
		}
	}
}
