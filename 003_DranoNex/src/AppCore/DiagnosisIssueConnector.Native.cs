using System;
using System.Runtime.InteropServices;
using NativeLayouts;

namespace Ixvalin.Controllers
{
	public partial class DiagnosisIssueConnector
	{
		public unsafe DiagnosisIssueConnector()
		{
			m_nativeConnector = NativeMethods.CreateDiagnosisConnector();
			// The delegate is built from this object and handed to the native connector in
			// initialize.
			m_nativeDelegate = NativeMethods.CreateDiagnosisDelegate(this);
		}

		~DiagnosisIssueConnector()
		{
			Dispose(disposing: false);
		}

		public unsafe void initialize()
		{
			if (m_nativeConnector != null)
			{
				NativeMethods.DiagnosisInitialize(m_nativeConnector, m_nativeDelegate);
			}
			// Keeps this object reachable until the native call returns, so the finalizer cannot
			// release the connector mid-call.
			GC.KeepAlive(this);
		}

		public unsafe void clean()
		{
			if (m_nativeConnector != null)
			{
				NativeMethods.DiagnosisClean(m_nativeConnector);
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Returns the request id that the progress, completed and error events carry.
		/// </summary>
		public unsafe string StartDiagnosis(DiagnosisType type, [MarshalAs(UnmanagedType.U1)] bool executeOnRemote)
		{
			// Null when there is no native connector.
			string requestId = m_nativeConnector != null ? NativeMethods.DiagnosisStart(m_nativeConnector, type, executeOnRemote) : null;
			GC.KeepAlive(this);
			return requestId;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool IsDiagnosisRunning()
		{
			bool result = m_nativeConnector != null && NativeMethods.DiagnosisIsRunning(m_nativeConnector);
			GC.KeepAlive(this);
			return result;
		}

		public unsafe void CancelDiagnosis()
		{
			if (m_nativeConnector != null)
			{
				NativeMethods.DiagnosisCancel(m_nativeConnector);
			}
			GC.KeepAlive(this);
		}

		private unsafe void ReleaseNativeResources()
		{
			// Both fields are cleared before releasing, so a second call frees nothing twice.
			NativeDiagnosisConnector* nativeConnector = m_nativeConnector;
			NativeDiagnosisDelegate* nativeDelegate = m_nativeDelegate;
			m_nativeConnector = null;
			m_nativeDelegate = null;
			// The connector is released before the delegate it was given.
			if (nativeConnector != null)
			{
				NativeMethods.ReleaseDiagnosisConnector(nativeConnector);
			}
			if (nativeDelegate != null)
			{
				NativeMethods.ReleaseDiagnosisDelegate(nativeDelegate);
			}
		}
	}
}
