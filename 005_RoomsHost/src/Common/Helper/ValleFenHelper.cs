/*
 * Wraps a native player library called through P/Invoke. Init resets the cached state, registers
 * five managed callbacks and holds each delegate with a GCHandle. After that, AddControlHandle,
 * SetMediaSource, SetMediaUserAgent, Play and Reload each forward one call to the library. Native
 * callbacks update the public properties at once on the calling thread, then queue the matching
 * event onto the WPF UI dispatcher, where it is raised only while hasInit is true. Clean clears
 * hasInit, releases the library and frees the handles, so it belongs after a successful Init.
 */
using RoomsHost.Utils.Base;
using RoomsHost.Utils.Logger;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Threading;

namespace RoomsHost.Common.Helper
{
    /// <summary>
    /// Every public method catches exceptions from the native call, logs them, raises
    /// OnMediaPlayerErrorChanged synchronously through ThrowSDKError and returns false; on success
    /// it returns true. An exception thrown by a handler inside ThrowSDKError still reaches the
    /// caller.
    /// </summary>
    public class ValleFenHelper : RoomsBaseClass
    {
        //在SDK設置callback過程中，底層會一直訪問這個變數，所以要避免垃圾回收並保證其lifecycle一直存活
        private ValleFenAPI.PlayerStatusCB _playerStatusCB;
        /// <summary>
        /// Allocated in Init and freed in Clean. Together with its delegate field it keeps the
        /// callback reachable for as long as the library may call it; the other handle fields below
        /// follow the same pairing.
        /// </summary>
        private GCHandle _playerStatusCBHandle;
        private ValleFenAPI.PlayerErrorCB _playerErrorCB;
        private GCHandle _playerErrorCBHandle;
        private ValleFenAPI.PlayerVideoSizeChangedCB _playerVideoSizeChangedCB;
        private GCHandle _playerVideoSizeChangedCBHandle;
        private ValleFenAPI.PlayerLiveOffsetChangedCB _playerLiveOffsetChangedCB;
        private GCHandle _playerLiveOffsetChangedCBHandle;
        private ValleFenAPI.PlayerLogCB _playerLogCB;
        private GCHandle _playerLogCBUpdatedHandle;
        /// <summary>
        /// Module name passed to Log.Instance.WriteLog for lines coming from the native log
        /// callback, so they are tagged apart from this class's own LogInfo and LogError output.
        /// </summary>
        private readonly string _moduleName = "ValleFenSDK";

        //在UI thread上執行，這樣通知先ViewModel層的event才不會出現cross thread exception
        //ex:A cross-thread operation is not valid: Control 'InputBottom' accessed from a thread other than the thread it was created on.
        //但UI層的event上還是要用invode才不會出現cross thread exception, ex:VoIPEngine
        private Dispatcher _dispatcher => Application.Current.Dispatcher;
        /// <summary>
        /// Set false at the start of Init and Clean, and true only after Init has registered all
        /// five callbacks. Queued event delegates read it when they run, not when they were queued,
        /// so a delivery that runs after Clean has started is dropped.
        /// </summary>
        private bool hasInit = false;
        /// <summary>
        /// The same instance is kept for the object's lifetime; Init zeroes it in place and the
        /// size callback updates it in place.
        /// </summary>
        public ValleFenVideoSize MediaPlayerVideoSize { get; private set; } = new ValleFenVideoSize();
        /// <summary>
        /// Stays MEDIA_PLAYER_MAX from Init until the first status callback arrives.
        /// </summary>
        public ValleFenState MediaPlayerState { get; private set; } = ValleFenState.MEDIA_PLAYER_MAX;
        public ValleFenError MediaPlayerError { get; private set; } = ValleFenError.PLAY_ERROR_MAX;
        /// <summary>
        /// Stays -1 from Init until the first live offset callback arrives.
        /// </summary>
        public int MediaPlayerLiveOffsetSec { get; private set; } = -1;
        /// <summary>
        /// Raised on the UI dispatcher thread. It is also raised by ThrowSDKError with
        /// PLAY_ERROR_OTHER, and that path ignores hasInit.
        /// </summary>
        public event EventHandler<ValleFenError> OnMediaPlayerErrorChanged;
        public event EventHandler<ValleFenState> OnMediaPlayerStateChanged;
        public event EventHandler<int> OnMediaPlayerLiveOffsetChanged;
        public event EventHandler<ValleFenVideoSize> OnMediaPlayerVideoSizeChanged;

        /// <summary>
        /// Caller name and file are filled in by the compiler and used only for the log line.
        /// </summary>
        public bool Init([CallerMemberName] string callerMemberName = "Unknow", [CallerFilePath] string callerFilePath = "Unknow")
        {
            string callerMethodName = Log.GetCallerMethodName(callerFilePath, callerMemberName);
            LogInfo($"Start,Caller={callerMethodName}");
            // Cleared first so that queued events from an earlier session are suppressed while
            // re-initialising.
            hasInit = false;
            try
            {
                // Updates in place rather than replacing the object, so a handler that kept the
                // old reference sees 0 x 0.
                MediaPlayerVideoSize.Update(0, 0);
                MediaPlayerLiveOffsetSec = -1;
                MediaPlayerState = ValleFenState.MEDIA_PLAYER_MAX;
                MediaPlayerError = ValleFenError.PLAY_ERROR_MAX;
                LogInfo("Step,Reset Values");

                // The log callback is registered before InitValleFen so that log output from
                // initialisation is forwarded. The other callbacks are registered only after the
                // player exists.
                _playerLogCB = OnPlayerLogUpdated;
                _playerLogCBUpdatedHandle = GCHandle.Alloc(_playerLogCB);
                ValleFenAPI.SetPlayerLogCB(_playerLogCB);
                LogInfo("Step,SetPlayerLogCB");

                ValleFenAPI.InitValleFen();
                LogInfo("Step,InitValleFen");

                _playerErrorCB = OnPlayerErrorCB;
                _playerErrorCBHandle = GCHandle.Alloc(_playerErrorCB);
                ValleFenAPI.SetPlayerErrorCB(_playerErrorCB);
                LogInfo("Step,SetPlayerErrorCB");

                _playerStatusCB = OnPlayerStatusCB;
                _playerStatusCBHandle = GCHandle.Alloc(_playerStatusCB);
                ValleFenAPI.SetPlayerStatusCB(_playerStatusCB);
                LogInfo("Step,SetPlayerStatusCB");

                _playerVideoSizeChangedCB = OnPlayerVideoSizeChangedCB;
                _playerVideoSizeChangedCBHandle = GCHandle.Alloc(_playerVideoSizeChangedCB);
                ValleFenAPI.SetPlayerVideoSizeChangedCB(_playerVideoSizeChangedCB);
                LogInfo("Step,SetPlayerVideoSizeChangedCB");

                _playerLiveOffsetChangedCB = OnPlayerLiveOffsetChangedCB;
                _playerLiveOffsetChangedCBHandle = GCHandle.Alloc(_playerLiveOffsetChangedCB);
                ValleFenAPI.SetPlayerLiveOffsetChangedCB(_playerLiveOffsetChangedCB);
                LogInfo("Step,SetPlayerLiveOffsetChangedCB");
            }
            catch (Exception ex)
            {
                // Callbacks registered before the exception stay registered and their handles stay
                // allocated. hasInit remains false, so their events are never raised.
                LogError($"Error,InitValleFen,Exception={ex}");
                ThrowSDKError();
                return false;
            }
            // Reached only when every registration succeeded, which lets the queued event
            // deliveries through.
            hasInit = true;
            LogInfo("End");
            return true;
        }

        /// <summary>
        /// Unlike Init, hasInit is not restored on failure, so events stay suppressed after a
        /// failed Clean.
        /// </summary>
        public bool Clean([CallerMemberName] string callerMemberName = "Unknow", [CallerFilePath] string callerFilePath = "Unknow")
        {
            string callerMethodName = Log.GetCallerMethodName(callerFilePath, callerMemberName);
            LogInfo($"Start,Caller={callerMethodName}");
            hasInit = false;
            try
            {
                // The library is released before any handle is freed, so each delegate stays
                // reachable until the release call has returned.
                ValleFenAPI.ReleaseValleFen();
                LogInfo($"Step,ReleaseValleFen");
                _playerStatusCBHandle.Free();
                LogInfo($"Step,_playerStatusCBHandle Free");
                _playerErrorCBHandle.Free();
                LogInfo($"Step,_playerErrorCBHandle Free");
                _playerVideoSizeChangedCBHandle.Free();
                LogInfo($"Step,_playerVideoSizeChangedCBHandle Free");
                _playerLiveOffsetChangedCBHandle.Free();
                LogInfo($"Step,_playerLiveOffsetChangedCBHandle Free");
                _playerLogCBUpdatedHandle.Free();
                LogInfo($"Step,_playerLogCBUpdatedHandle Free");
            }
            catch (Exception ex)
            {
                LogError($"Error,ReleaseValleFen,Exception={ex}");
                ThrowSDKError();
                return false;
            }
            LogInfo($"End");
            return true;
        }

        /// <summary>
        /// Passes the native handle to AddView unchanged; RemoveControlHandle is its counterpart
        /// with identical logging and error handling.
        /// </summary>
        public bool AddControlHandle(IntPtr intPtr, [CallerMemberName] string callerMemberName = "Unknow", [CallerFilePath] string callerFilePath = "Unknow")
        {
            string callerMethodName = Log.GetCallerMethodName(callerFilePath, callerMemberName);
            LogInfo($"Start,IntPtr={intPtr},Caller={callerMethodName}");
            try
            {
                ValleFenAPI.AddView(intPtr);
            }
            catch (Exception ex)
            {
                LogError($"Error,Exception={ex}");
                ThrowSDKError();
                return false;
            }
            LogInfo($"End");
            return true;
        }

        public bool RemoveControlHandle(IntPtr intPtr, [CallerMemberName] string callerMemberName = "Unknow", [CallerFilePath] string callerFilePath = "Unknow")
        {
            string callerMethodName = Log.GetCallerMethodName(callerFilePath, callerMemberName);
            LogInfo($"Start,IntPtr={intPtr},Caller={callerMethodName}");
            try
            {
                ValleFenAPI.RemoveView(intPtr);
            }
            catch (Exception ex)
            {
                LogError($"Error,Exception={ex}");
                ThrowSDKError();
                return false;
            }
            LogInfo($"End");
            return true;
        }

        /// <summary>
        /// The address is written to the log in full. It is marshalled as an ANSI string, the
        /// DllImport default when no CharSet is given.
        /// </summary>
        public bool SetMediaSource(string address, [CallerMemberName] string callerMemberName = "Unknow", [CallerFilePath] string callerFilePath = "Unknow")
        {
            string callerMethodName = Log.GetCallerMethodName(callerFilePath, callerMemberName);
            LogInfo($"Start,address={address},Caller={callerMethodName}");
            try
            {
                ValleFenAPI.SetSource(address);
            }
            catch (Exception ex)
            {
                LogError($"Error,Exception={ex}");
                ThrowSDKError();
                return false;
            }
            LogInfo($"End");
            return true;
        }

        public bool SetMediaUserAgent(string userAgent, [CallerMemberName] string callerMemberName = "Unknow", [CallerFilePath] string callerFilePath = "Unknow")
        {
            string callerMethodName = Log.GetCallerMethodName(callerFilePath, callerMemberName);
            LogInfo($"Start,userAgent={userAgent},Caller={callerMethodName}");
            try
            {
                ValleFenAPI.SetUserAgent(userAgent);
            }
            catch (Exception ex)
            {
                LogError($"Error,Exception={ex}");
                ThrowSDKError();
                return false;
            }
            LogInfo($"End");
            return true;
        }

        /// <summary>
        /// Calls Start. The resulting player state comes back later through OnPlayerStatusCB, not
        /// through this return value, which only reports whether the call threw.
        /// </summary>
        public bool Play([CallerMemberName] string callerMemberName = "Unknow", [CallerFilePath] string callerFilePath = "Unknow")
        {
            string callerMethodName = Log.GetCallerMethodName(callerFilePath, callerMemberName);
            LogInfo($"Start,Caller={callerMethodName}");
            try
            {
                ValleFenAPI.Start();
            }
            catch (Exception ex)
            {
                LogError($"Error,Exception={ex}");
                ThrowSDKError();
                return false;
            }
            LogInfo($"End");
            return true;
        }

        /// <summary>
        /// Same pattern as Play: true means only that the native Reload call did not throw.
        /// </summary>
        public bool Reload([CallerMemberName] string callerMemberName = "Unknow", [CallerFilePath] string callerFilePath = "Unknow")
        {
            string callerMethodName = Log.GetCallerMethodName(callerFilePath, callerMemberName);
            LogInfo($"Start,Caller={callerMethodName}");
            try
            {
                ValleFenAPI.Reload();
            }
            catch (Exception ex)
            {
                LogError($"Error,Exception={ex}");
                ThrowSDKError();
                return false;
            }
            LogInfo($"End");
            return true;
        }

        /// <summary>
        /// Runs on whatever thread the library calls back from, so it does only logging, a property
        /// write and a queue call.
        /// </summary>
        private void OnPlayerStatusCB(int playerStatus)
        {
            LogInfo($"Start,playerStatus={playerStatus}");
            int statusMax = 13;
            // Values above 13 are capped before the enum cast: 20 becomes 13 and is logged as an
            // error, while 5 is kept as is.
            if (playerStatus > statusMax)
            {
                LogError($"Error,playerStatus={playerStatus}>{statusMax}=statusMax,Set playerStatus = statusMax");
                playerStatus = statusMax;
            }
            // The property is written before dispatching, so code that reads it on any thread sees
            // the new state before the event fires.
            this.MediaPlayerState = (ValleFenState)playerStatus;
            // InvokeAsync returns without waiting, so the native thread is not blocked by UI work.
            // The lambda reads MediaPlayerState when it runs, so two quick callbacks can both
            // report the later state.
            _dispatcher.InvokeAsync(() =>
            {
                if (!hasInit)
                {
                    LogError($"Return,hasInit={hasInit}");
                    return;
                }
                OnMediaPlayerStateChanged?.Invoke(this, this.MediaPlayerState);
            });
            LogInfo($"End,valleFenState={this.MediaPlayerState}");
        }

        /// <summary>
        /// Same capture, cap and dispatch pattern as OnPlayerStatusCB, with a cap of 3: 9 becomes
        /// 3, and 2 is kept.
        /// </summary>
        private void OnPlayerErrorCB(int playError)
        {
            LogInfo($"Start,playError={playError}");
            int errorMax = 3;
            if (playError > errorMax)
            {
                LogError($"Error,playError={playError}>{errorMax}=errorMax,Set playError = errorMax");
                playError = errorMax;
            }
            this.MediaPlayerError = (ValleFenError)playError;
            _dispatcher.InvokeAsync(() =>
            {
                if (!hasInit)
                {
                    LogError($"Return,hasInit={hasInit}");
                    return;
                }
                OnMediaPlayerErrorChanged?.Invoke(this, this.MediaPlayerError);
            });
            LogInfo($"End,mediaPlayerError={this.MediaPlayerError}");
        }

        /// <summary>
        /// Widths and heights arrive as 64-bit values and are stored through Update without range
        /// checks.
        /// </summary>
        private void OnPlayerVideoSizeChangedCB(Int64 width, Int64 height)
        {
            LogInfo($"Start,width={width},height={height}");
            // The same ValleFenVideoSize instance is updated in place and passed to every
            // event. A handler that keeps the reference will see later sizes as well.
            this.MediaPlayerVideoSize.Update(width, height);
            _dispatcher.InvokeAsync(() =>
            {
                if (!hasInit)
                {
                    LogError($"Return,hasInit={hasInit}");
                    return;
                }
                OnMediaPlayerVideoSizeChanged?.Invoke(this, this.MediaPlayerVideoSize);
            });
            LogInfo($"End");
        }

        /// <summary>
        /// Follows the same pattern: store the value, then queue the event behind the hasInit
        /// check.
        /// </summary>
        private void OnPlayerLiveOffsetChangedCB(Int64 time)
        {
            LogInfo($"Start,time={time}");
            this.MediaPlayerLiveOffsetSec = (int)time;
            _dispatcher.InvokeAsync(() =>
            {
                if (!hasInit)
                {
                    LogError($"Return,hasInit={hasInit}");
                    return;
                }
                OnMediaPlayerLiveOffsetChanged?.Invoke(this, this.MediaPlayerLiveOffsetSec);
            });
            LogInfo($"End");
        }

        /// <summary>
        /// Forwards native log lines without the dispatcher or hasInit, so output written during
        /// InitValleFen is recorded. The type is capped into 0..4 before the LoggingType cast: -2
        /// becomes 0, 7 becomes 4.
        /// </summary>
        private void OnPlayerLogUpdated(int logType, string message)
        {
            int logMin = 0;
            int logMax = 4;
            if (logType < logMin)
            {
                logType = logMin;
            }
            if (logType > logMax)
            {
                logType = logMax;
            }
            LoggingType rhLogType = (LoggingType)logType;
            Log.Instance.WriteLog(_moduleName, rhLogType, message);

        }

        /// <summary>
        /// Dispatcher.Invoke blocks the calling thread until the handlers have run, so the caller's
        /// false return comes after the error event. It does not change MediaPlayerError.
        /// </summary>
        private void ThrowSDKError()
        {
            LogInfo($"Start");
            _dispatcher.Invoke(() =>
            {
                OnMediaPlayerErrorChanged?.Invoke(this, ValleFenError.PLAY_ERROR_OTHER);
            });
            LogInfo($"End");
        }

        /// <summary>
        /// Entry points of the native library, all declared StdCall. The DLL is loaded by file name
        /// on the first call, so a missing file surfaces as an exception inside whichever public
        /// method calls first, and that method returns false.
        /// </summary>
        private static class ValleFenAPI
        {
            private const string DllPath = "libValleFenSDK.dll";

            [DllImport(DllPath, CallingConvention = CallingConvention.StdCall)]
            public static extern void InitValleFen();

            [DllImport(DllPath, CallingConvention = CallingConvention.StdCall)]
            public static extern void ReleaseValleFen();

            [DllImport(DllPath, CallingConvention = CallingConvention.StdCall)]
            public static extern void AddView(IntPtr view);

            [DllImport(DllPath, CallingConvention = CallingConvention.StdCall)]
            public static extern void RemoveView(IntPtr view);

            [DllImport(DllPath, CallingConvention = CallingConvention.StdCall)]
            public static extern void SetSource(string url);

            [DllImport(DllPath, CallingConvention = CallingConvention.StdCall)]
            public static extern void Start();

            [DllImport(DllPath, CallingConvention = CallingConvention.StdCall)]
            public static extern void Reload();

            [DllImport(DllPath, CallingConvention = CallingConvention.StdCall)]
            public static extern void SetUserAgent(string userAgent);

            [DllImport(DllPath, CallingConvention = CallingConvention.StdCall)]
            public static extern void SetVideoBackgroundColor(uint color);

            //callback function
            public delegate void PlayerStatusCB(int playerStatus);
            /// <summary>
            /// Delegate signatures must match the native callback types, because codes arrive as
            /// int and sizes and offsets as 64-bit integers passed by value.
            /// </summary>
            public delegate void PlayerErrorCB(int playError);
            public delegate void PlayerVideoSizeChangedCB(Int64 width, Int64 height);
            public delegate void PlayerLiveOffsetChangedCB(Int64 time);
            public delegate void PlayerLogCB(int logType, string message);

            /// <summary>
            /// Each setter receives a function pointer marshalled from the delegate. The pointer
            /// stays valid only while that delegate is reachable, which the outer class guarantees
            /// between Init and Clean.
            /// </summary>
            [DllImport(DllPath, CallingConvention = CallingConvention.StdCall)]
            public static extern void SetPlayerStatusCB(PlayerStatusCB playerStatusCB);

            [DllImport(DllPath, CallingConvention = CallingConvention.StdCall)]
            public static extern void SetPlayerErrorCB(PlayerErrorCB playerErrorCB);

            [DllImport(DllPath, CallingConvention = CallingConvention.StdCall)]
            public static extern void SetPlayerVideoSizeChangedCB(PlayerVideoSizeChangedCB playerVideoSizeChangedCB);

            [DllImport(DllPath, CallingConvention = CallingConvention.StdCall)]
            public static extern void SetPlayerLiveOffsetChangedCB(PlayerLiveOffsetChangedCB playerLiveOffsetChangedCB);

            [DllImport(DllPath, CallingConvention = CallingConvention.StdCall)]
            public static extern void SetPlayerLogCB(PlayerLogCB playerLogCB);
        }
    }
}
