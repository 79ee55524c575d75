/*
 * Starts WPF dispatcher loops on new background STA threads, so UI objects can live off the
 * calling thread. RunNewAsync hands the new thread's dispatcher back through a
 * DispatcherAsyncOperation, while RunNew blocks the caller until the dispatcher exists and then
 * returns it. Both capture the caller's dispatcher first, so a failure on the new thread can be
 * raised again on the caller's thread.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Threading;
using RoomsHost.Utils.Base;
using RoomsHost.Utils.Logger;
using System.Windows.Threading;

namespace RoomsHost.Common.Utils.Threading
{
    public class UIDispatcher: RoomsBaseClass
    {
        /// <summary>
        /// Shared instance; the class keeps no per-call state apart from UIDispatcherException.
        /// </summary>
        public static UIDispatcher Instance { get; } = new UIDispatcher();

        /// <summary>
        /// Holds the text of the last failure seen by RunNewAsync and stays empty until one occurs.
        /// </summary>
        public string UIDispatcherException = string.Empty;
        
        public DispatcherAsyncOperation<Dispatcher> RunNewAsync(LogTransInfo logTransInfo, string? name = null)
        {
            var transToken = new LogTransInfo(logTransInfo);
            LogInfo($"Start,Name={name}", transToken);
            var dispatcher = DispatcherAsyncOperation<Dispatcher>.Create(out var reportResult);
            // CurrentDispatcher is read here, on the caller's thread, because inside the thread
            // lambda it would return the new thread's dispatcher instead.
            var originDispatcher = System.Windows.Threading.Dispatcher.CurrentDispatcher;
            var t = new Thread(() =>
            {
                try
                {
                    var dispatcher = System.Windows.Threading.Dispatcher.CurrentDispatcher;
                    System.Threading.SynchronizationContext.SetSynchronizationContext(
                        new System.Windows.Threading.DispatcherSynchronizationContext(dispatcher));
                    // The result is reported before Dispatcher.Run, which blocks until the loop
                    // shuts down, so the caller gets the dispatcher while its loop is running.
                    reportResult(dispatcher, null);
                    System.Windows.Threading.Dispatcher.Run();
                }
                catch (Exception ex)
                {
                    LogError($"Error,Name={name},Create or Run Error={ex}", transToken);
                    // A failure before the dispatcher was reported completes the operation with
                    // it, so the awaiting caller gets the exception instead of waiting forever.
                    if (!dispatcher.IsCompleted)
                    {
                        reportResult(null, ex);
                    }
                    // Invoke is synchronous, so the failure text is stored and the exception
                    // thrown on the caller's thread before this thread goes on.
                    originDispatcher.Invoke(() =>
                    {
                        UIDispatcherException = ex.ToString();
                        throw ex;
                    });
                }
            })
            {
                Name = name ?? "BackgroundUI",
                IsBackground = true
            };
            // WPF dispatchers and UI objects need a single-threaded apartment, and the apartment
            // must be set before Start.
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
            LogInfo($"End,Name={name},Thread Start Success", transToken);
            return dispatcher;
        }

        public Dispatcher? RunNew(LogTransInfo logTransInfo, string? name = null)
        {
            var transToken = new LogTransInfo(logTransInfo);
            LogInfo($"Start,Name={name}", transToken);
            // Signalled once by the new thread, after either creating the dispatcher or failing
            // to, so the WaitOne below cannot hang on a creation error.
            var resetEvent = new AutoResetEvent(false);
            Dispatcher? dispatcher = null;
            var originDispatcher = System.Windows.Threading.Dispatcher.CurrentDispatcher;
           
            Exception? innerException = null;
            var t = new Thread(() =>
            {
                try
                {
                    dispatcher = System.Windows.Threading.Dispatcher.CurrentDispatcher;
                    System.Threading.SynchronizationContext.SetSynchronizationContext(
                        new System.Windows.Threading.DispatcherSynchronizationContext(dispatcher));
                    resetEvent.Set();  // 通知主線程dispatcher已經被創建
                }
                catch (Exception ex)
                {
                    LogError($"Error,Name={name},Create Error={ex}", transToken);
                    innerException = ex;
                    resetEvent.Set();
                }

                try
                {
                    System.Windows.Threading.Dispatcher.Run();
                    // Reached only after Dispatcher.Run returns, that is, once this dispatcher has
                    // been shut down.
                    LogInfo($"Name={name},Dispatcher.Run", transToken);
                }
                catch (Exception ex)
                {
                    LogError($"Error,Name={name},Run Error={ex}", transToken);
                    // InvokeAsync only queues the rethrow on the caller's dispatcher, so this
                    // thread does not wait for it, and ExceptionDispatchInfo keeps the original
                    // stack trace.
                    originDispatcher.InvokeAsync(() =>
                    {
                        ExceptionDispatchInfo.Capture(ex).Throw();
                    });
                }
            })
            {
                Name = name ?? "BackgroundUI",
                IsBackground = true
            };
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
            // The flag and exception written by the new thread are read only after this wait.
            resetEvent.WaitOne();
            resetEvent.Dispose();
            resetEvent = null;
            if (innerException != null)
            {
               // Rethrows a creation failure on the calling thread with its original stack trace.
               ExceptionDispatchInfo.Capture(innerException).Throw();
            }
            if (dispatcher != null)
            {
                LogInfo($"End,Name={name},Dispatcher Create Success", transToken);
            }
            else
            {
                LogInfo($"End,Name={name},Dispatcher Create Fail", transToken);
            }
            return dispatcher;
        }
    }
}
