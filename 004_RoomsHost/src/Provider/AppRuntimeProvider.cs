/*
 * Exposes the app version, CLR stack text and main-thread dispatch through IAppRuntimeProvider,
 * all tied to RoomsDispatcherManager.MainDispatcher. dispatchToMainThread queues an
 * IUiDispatchOperation on that dispatcher and tracks it in NativeDispatchMonitor. The count is
 * raised before queuing and lowered once the operation finishes, or at once if queuing throws, so
 * it counts queued plus running operations.
 */
using System.Windows.Threading;
using DranoNex;
using RoomsHost.Common.Enums;
using RoomsHost.Common.Helpers;
using RoomsHost.Common.Managers;
using RoomsHost.Common.Models;
using RoomsHost.Utils;
using RoomsHost.Utils.Base;
using RoomsHost.Utils.Logger;

namespace RoomsHost.Provider
{
    internal class AppRuntimeProvider :RoomsBaseClass, IAppRuntimeProvider
    {
        /// <summary>
        /// Set to true here and never changed by this class, so isSupportMainThreadDispatch depends
        /// only on whether MainDispatcher exists.
        /// </summary>
        private readonly bool _isSupportMainThreadDispatch = true;

        public string getAppVersion()
        {
            return AssemblyInfoHelper.AppVersionInfo;
        }

        public string getClrStackInfo()
        {
            return ExceptionInfo.GetClrStackInfo();
        }

        public bool checkMainThreadAccess()
        {
            var dispatcher = RoomsDispatcherManager.MainDispatcher;
            // A null dispatcher gives false instead of throwing, so before MainDispatcher is set
            // every thread reports no main-thread access.
            return dispatcher?.CheckAccess() ?? false;
        }

        /// <summary>
        /// RCV先去校验这个，没有这个方法直接失败返回下次再去尝试
        /// </summary>
        public bool isSupportMainThreadDispatch()
        {
            return _isSupportMainThreadDispatch && RoomsDispatcherManager.MainDispatcher!=null;
        }
        /// <summary>
        /// 分发任务
        /// </summary>
        public bool dispatchToMainThread(IUiDispatchOperation op)
        {
            // False is returned only here and below, for a null op or a missing dispatcher. Every
            // other path reports true.
            if (op == null)
            {
                return false;
            }

            var dispatcher = RoomsDispatcherManager.MainDispatcher;
            if (dispatcher == null)
            {
                return false;
            }

            // One token is shared by the enqueue, start and end log entries and by StartTask, so
            // all records of one operation can be matched.
            LogTransInfo transToken = new LogTransInfo();
            // After shutdown the operation is dropped, the count is left untouched, and true is
            // returned, so the caller treats it as handled.
            if (dispatcher.HasShutdown)
            {
                LogInfo($"[Dispatch Task]Ignore,Dispatcher HasShutdownStarted or HasShutdownFinished," +
                        $"Now Task Count ={NativeDispatchMonitor.Instance.TaskCount}",transToken);
                return true;
            }
            
            try
            {
                // Example: after two enqueues the count is 2, and it drops to 1 when the first
                // operation's finally block runs.
                NativeDispatchMonitor.Instance.IncrementTaskCount();
                LogInfo($"[Dispatch Task]Enqueue,Now Task Count ={NativeDispatchMonitor.Instance.TaskCount}",transToken);
                dispatcher.DispatchToInvokeAsync(() =>
                {
                    LogInfo($"[Dispatch Task]Start,Now Task Count ={NativeDispatchMonitor.Instance.TaskCount}",transToken);
                    NativeDispatchMonitor.Instance.StartTask(transToken.TransInfo);
                    try
                    {
                        op.invoke();
                    }
                    finally
                    {
                        // StopTask and DecrementTaskCount run whether op.invoke returns normally or
                        // throws, so the count is always lowered again.
                        NativeDispatchMonitor.Instance.StopTask();
                        NativeDispatchMonitor.Instance.DecrementTaskCount();
                    }
                    // Reached only when op.invoke returns normally, because an exception leaves
                    // through the finally block. The elapsed time is read after StopTask.
                    LogInfo($"[Dispatch Task]End,Elapsed Time ={NativeDispatchMonitor.Instance.TaskElapsedMilliseconds}ms," +
                            $"Now Task Count ={NativeDispatchMonitor.Instance.TaskCount} ",transToken);
                }, DispatcherPriority.Normal);
            }
            catch (Exception e)
            {
                // Undoes the increment when DispatchToInvokeAsync itself throws, keeping the count
                // balanced. The exception is logged, not rethrown, and true is still returned.
                NativeDispatchMonitor.Instance.DecrementTaskCount();
                LogInfo($"[Dispatch Task]Error,Ex={e},Now Task Count ={NativeDispatchMonitor.Instance.TaskCount}",transToken);
            }

            return true;
        }
    }
}
