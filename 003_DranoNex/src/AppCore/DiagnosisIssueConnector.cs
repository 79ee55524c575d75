/*
 * The argument classes carry a request id together with progress text, a success flag and summary,
 * or an error code and message. DiagnosisIssueConnector holds pointers to a native connector and a
 * native delegate. It turns calls to its internal Raise methods into calls on its public handler
 * fields, building a new argument object each time. Both Dispose branches go through
 * ReleaseNativeResources. MarshalHelper passes numbers and booleans through unchanged and copies
 * native wide strings into managed strings.
 */
using System;
using System.Runtime.InteropServices;
using NativeLayouts;

namespace Ixvalin
{
	public class DiagnosisProgressEventArgs : EventArgs
	{
		private string _requestId;

		private string _message;

		public string RequestId
		{
			get
			{
				return _requestId;
			}
			set
			{
				_requestId = value;
			}
		}

		public string Message
		{
			get
			{
				return _message;
			}
			set
			{
				_message = value;
			}
		}

		public DiagnosisProgressEventArgs(string requestId, string message)
		{
			RequestId = requestId;
			Message = message;
		}
	}
	public class DiagnosisCompletedEventArgs : EventArgs
	{
		private string _requestId;

		private bool _success;

		private string _summary;

		public string RequestId
		{
			get
			{
				return _requestId;
			}
			set
			{
				_requestId = value;
			}
		}

		public bool Success
		{
			// The U1 attributes marshal the flag as a single byte when it crosses into native
			// code.
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return _success;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				_success = value;
			}
		}

		public string Summary
		{
			get
			{
				return _summary;
			}
			set
			{
				_summary = value;
			}
		}

		public DiagnosisCompletedEventArgs(string requestId, [MarshalAs(UnmanagedType.U1)] bool success, string summary)
		{
			RequestId = requestId;
			Success = success;
			Summary = summary;
		}
	}
	public class DiagnosisErrorEventArgs : EventArgs
	{
		private string _requestId;

		private int _code;

		private string _message;

		public string RequestId
		{
			get
			{
				return _requestId;
			}
			set
			{
				_requestId = value;
			}
		}

		public int Code
		{
			get
			{
				return _code;
			}
			set
			{
				_code = value;
			}
		}

		public string Message
		{
			get
			{
				return _message;
			}
			set
			{
				_message = value;
			}
		}

		public DiagnosisErrorEventArgs(string requestId, int code, string message)
		{
			RequestId = requestId;
			Code = code;
			Message = message;
		}
	}
}

namespace Ixvalin.Controllers
{
	public partial class DiagnosisIssueConnector : IModel, IDisposable
	{
		/// <summary>
		/// These are public delegate fields rather than events, so handlers are attached with += on
		/// the field, and nothing is raised while a field is null.
		/// </summary>
		public EventHandler<DiagnosisProgressEventArgs> DiagnosisProgress;

		public EventHandler<DiagnosisCompletedEventArgs> DiagnosisCompleted;

		public EventHandler<DiagnosisErrorEventArgs> DiagnosisError;

		private unsafe NativeDiagnosisConnector* m_nativeConnector;

		private unsafe NativeDiagnosisDelegate* m_nativeDelegate;

		private void Release()
		{
			ReleaseNativeResources();
		}

		internal void RaiseDiagnosisProgress(string requestId, string message)
		{
			if (this.DiagnosisProgress != null)
			{
				// The handler is read into a local and called synchronously with this connector as
				// sender, so the Raise call returns only after every attached handler has run.
				EventHandler<DiagnosisProgressEventArgs> diagnosisProgress = this.DiagnosisProgress;
				DiagnosisProgressEventArgs diagnosisProgressEventArgs = new DiagnosisProgressEventArgs(requestId, message);
				diagnosisProgress(this, diagnosisProgressEventArgs);
			}
		}

		internal void RaiseDiagnosisCompleted(string requestId, [MarshalAs(UnmanagedType.U1)] bool success, string summary)
		{
			if (this.DiagnosisCompleted != null)
			{
				EventHandler<DiagnosisCompletedEventArgs> diagnosisCompleted = this.DiagnosisCompleted;
				DiagnosisCompletedEventArgs diagnosisCompletedEventArgs = new DiagnosisCompletedEventArgs(requestId, success, summary);
				diagnosisCompleted(this, diagnosisCompletedEventArgs);
			}
		}

		internal void RaiseDiagnosisError(string requestId, int code, string message)
		{
			if (this.DiagnosisError != null)
			{
				EventHandler<DiagnosisErrorEventArgs> diagnosisError = this.DiagnosisError;
				DiagnosisErrorEventArgs diagnosisErrorEventArgs = new DiagnosisErrorEventArgs(requestId, code, message);
				diagnosisError(this, diagnosisErrorEventArgs);
			}
		}

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// Both branches do the same work, so the disposing flag does not change what is
			// released.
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

/// <summary>
/// Every overload except the string one returns its argument unchanged; for example, ToNative(3)
/// returns 3 and ToManaged(true) returns true.
/// </summary>
public class MarshalHelper
{
	public static double ToNative(double managedDouble)
	{
		return managedDouble;
	}

	public static int ToNative(int managedInt)
	{
		return managedInt;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public static bool ToNative([MarshalAs(UnmanagedType.U1)] bool managedBool)
	{
		return managedBool;
	}

	public static double ToManaged(double nativeDouble)
	{
		return nativeDouble;
	}

	public static int ToManaged(int nativeInt)
	{
		return nativeInt;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public static bool ToManaged([MarshalAs(UnmanagedType.U1)] bool nativeBool)
	{
		return nativeBool;
	}

	public unsafe static string ToManaged(NativeLayouts.WideString* nativeString)
	{
		// The WideString pointer is reinterpreted as its storage layout, GetStringBuffer yields a
		// character pointer, and new string copies characters up to the first null into a managed
		// string.
		return new string(NativeMethods.GetStringBuffer((NativeLayouts.WideStringStorage*)nativeString));
	}
}
