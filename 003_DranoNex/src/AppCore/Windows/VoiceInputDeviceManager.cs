/*
 * Wraps a native voice-input devices delegate and uses m_initialized to record whether Initialize
 * succeeded, so Clean undoes only a completed initialization. MicrophoneConfigurationChanged is
 * raised with empty arguments, and Dispose releases native resources.
 */
using System;
using System.Runtime.InteropServices;
using NativeLayouts;

namespace Ixvalin.Windows
{
	public sealed partial class VoiceInputDeviceManager : IDisposable
	{
		public EventHandler MicrophoneConfigurationChanged;

		private unsafe NativeVoiceInputDevicesDelegate* m_devicesDelegate;

		private bool m_initialized;

		private void Release()
		{
			ReleaseNativeResources();
		}

		public unsafe void Initialize()
		{
			if (!m_initialized)
			{
				NativeVoiceInputDevicesDelegate* devicesDelegate = m_devicesDelegate;
				// The delegate is used only when the pointer is non-null and its first eight bytes
				// are non-zero; the flag is set only if the native call reports success, so a
				// failed attempt can be retried.
				if (devicesDelegate != null && *(long*)devicesDelegate != 0L)
				{
					if (NativeMethods.InitializeDevicesDelegate(devicesDelegate))
					{
						m_initialized = true;
					}
					return;
				}
			}
			GC.KeepAlive(this);
		}

		public unsafe void Clean()
		{
			if (m_initialized)
			{
				NativeVoiceInputDevicesDelegate* devicesDelegate = m_devicesDelegate;
				if (devicesDelegate != null && *(long*)devicesDelegate != 0L)
				{
					NativeMethods.CleanDevicesDelegate(devicesDelegate);
				}
				// The flag is cleared even when the delegate is gone, so a later Initialize tries
				// again.
				m_initialized = false;
			}
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsActiveMicrophoneAvailable()
		{
			bool result = NativeMethods.IsActiveMicrophoneAvailable();
			GC.KeepAlive(this);
			return result;
		}

		internal void RaiseMicrophoneConfigurationChanged()
		{
			if (this.MicrophoneConfigurationChanged != null)
			{
				this.MicrophoneConfigurationChanged(this, EventArgs.Empty);
			}
		}

		private void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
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
			Dispose(disposing: true);
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}
	}
}
