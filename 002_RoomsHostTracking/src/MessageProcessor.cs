/*
 * Runs one background thread that reads messages from an unbounded channel and passes each to a
 * caller-supplied action, one at a time in arrival order. Callers may enqueue from any thread. A
 * pending counter goes up on enqueue and down after each message is handled, which lets Flush wait
 * for the queue to drain. Stop cancels the loop, completes the channel and joins the thread, and
 * Dispose calls Stop. New messages are dropped with a warning while Flush runs and after Dispose.
 */
using System;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;
using Logger = RoomsHost.Utils.Logger;

namespace RoomsHost.Tracking;

public class MessageProcessor<T> : IDisposable
{
    /// <summary>
    /// Stop cancels this token, which aborts both the wait and the read in the loop.
    /// </summary>
    private readonly CancellationTokenSource _cancellationTokenSource = new CancellationTokenSource();
    private readonly Channel<T> _messageChannel = Channel.CreateUnbounded<T>();
    private readonly Thread _processingThread;
    private readonly Action<T> _processMessageAction;
    private bool _isDisposed;
    private bool _isFlushing;
    private bool _isStopped;
    /// <summary>
    /// Messages written but not yet handled; changed only through Interlocked and read by Flush
    /// with Volatile.Read.
    /// </summary>
    private int _pendingCount;

    /// <summary>
    /// Log prefix combining the instance hash code and the calling thread's id, so lines from
    /// different instances and threads can be told apart.
    /// </summary>
    private string _logKey => $"<{this.GetHashCode()}> T:{Thread.CurrentThread.ManagedThreadId} ";
    
    public MessageProcessor(Action<T> processMessageAction)
    {
        Logger.Log.Instance.Info($"<{_logKey}> Enter!");
        _processMessageAction = processMessageAction ?? throw new ArgumentNullException(nameof(processMessageAction));
        // Blocking on the loop keeps the thread alive until the loop ends, which is what Join in
        // Stop waits for. As a background thread, it never holds the process open.
        _processingThread = new Thread(() => ProcessMessagesAsync().GetAwaiter().GetResult())
        {
            IsBackground = true
        };
        _processingThread.Start();
        Logger.Log.Instance.Info($"<{_logKey}> End!");
    }
    
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    public void EnqueueMessage(T message)
    {
        // For reference types this drops null; for value types it also drops the default value,
        // for example 0 for int.
        if (Equals(message, default(T)))
        {
            Logger.Log.Instance.Warn($"<{_logKey}> Message is null");
            return;
        }

        if (_isDisposed || _isFlushing)
        {
            Logger.Log.Instance.Warn($"<{_logKey}> MessageProcessor is disposed:{_isDisposed} or flushing:{_isFlushing}");
            return;
        }

        // Raised before the write so the reader can never decrement first and push the count below
        // zero. If the write fails, as after Stop completes the channel, the increment is undone.
        Interlocked.Increment(ref _pendingCount);
        if (!_messageChannel.Writer.TryWrite(message))
        {
            Interlocked.Decrement(ref _pendingCount);
        }
    }

    private async Task ProcessMessagesAsync()
    {
        try
        {
            while (true)
            {
                // Stop cancels before completing the channel, so after Stop the loop leaves
                // through OperationCanceledException, and messages still queued at that point are
                // not handled.
                _cancellationTokenSource.Token.ThrowIfCancellationRequested();

                // WaitToReadAsync returns false only once the channel is completed and empty.
                var canRead = await _messageChannel.Reader.WaitToReadAsync(_cancellationTokenSource.Token);
                if (!canRead)
                {
                    // 是否结束读循环
                    if (_messageChannel.Reader.Completion.IsCompleted && _isFlushing)
                    {
                        // Reached only when the channel is completed and a Flush is in progress.
                        Logger.Log.Instance.Info($"<{_logKey}> No messages to read and channel is completed!");
                        break;
                    }
                    else
                    {
                        Logger.Log.Instance.Info($"<{_logKey}> continue!");
                        continue;
                    }
                }

                var message = await _messageChannel.Reader.ReadAsync(_cancellationTokenSource.Token);
                // An exception from the action is logged, and the loop goes on with the next
                // message.
                try
                {
                    _processMessageAction.Invoke(message);
                }
                catch (Exception ex)
                {
                    Logger.Log.Instance.Warn($"<{_logKey}> Error processing message: {ex}");
                }
                // Lowered after the action whether it succeeded or threw, so Flush sees zero only
                // once the last message has been fully handled.
                Interlocked.Decrement(ref _pendingCount);
            }
        }
        catch (OperationCanceledException)
        {
            Logger.Log.Instance.Info($"<{_logKey}> Processing canceled.");
        }
        catch (Exception ex)
        {
            // Any other failure ends the loop and the thread, and Flush then stops waiting because
            // the thread is no longer alive.
            Logger.Log.Instance.Warn($"<{_logKey}> Error processing message: {ex}");
        }
    }
    
    public void Flush(int timeoutSeconds)
    {
        Logger.Log.Instance.Info($"<{_logKey}> Enter Flush, timeout seconds:{timeoutSeconds}!");
        // SpinUntil rejects negative timeouts other than infinite, so negatives become zero,
        // which checks only once.
        if (timeoutSeconds < 0)
        {
            timeoutSeconds = 0;
        }

        // While this is set, EnqueueMessage drops new messages, so arrivals during the wait do not
        // extend it.
        _isFlushing = true;
        try
        {
            // Waits until every queued message is handled; the thread goes on for later messages.
            if (!SpinWait.SpinUntil(() => Volatile.Read(ref _pendingCount) == 0 || !_processingThread.IsAlive, TimeSpan.FromSeconds(timeoutSeconds)))
            {
                // Example: with timeoutSeconds 5 and a slow action, if three messages remain after
                // five seconds, this warning is logged and Flush returns anyway. The thread still
                // handles those messages later.
                Logger.Log.Instance.Warn($"<{_logKey}> Queued messages were not processed within {timeoutSeconds} seconds.");
            }
            
            return;
        }
        catch (Exception ex)
        {
            Logger.Log.Instance.Warn($"<{_logKey}> Error waiting for thread: {ex}");
            return;
        }
        finally
        {
            // Cleared on every exit path, so enqueuing resumes once the flush ends.
            _isFlushing = false;
            Logger.Log.Instance.Info($"<{_logKey}> End Flush!");
        }
    }

    public void Stop()
    {
        Logger.Log.Instance.Info($"<{_logKey}> Enter! _isStopped:{_isStopped}");
        // Once a Stop has completed, later calls return here.
        if (_isStopped)
        {
            Logger.Log.Instance.Warn($"<{_logKey}> Already stopped");
            return;
        }
        
        _cancellationTokenSource.Cancel();
        _messageChannel.Writer.Complete();
        try
        {
            // Blocks the caller until the loop thread has exited.
            _processingThread.Join();
        }
        catch (AggregateException e)
        {
            Logger.Log.Instance.Warn($"<{_logKey}> Error waiting for task: {e.InnerException}");
        }

        _isStopped = true;
        Logger.Log.Instance.Info($"<{_logKey}> End! _isStopped:{_isStopped}");
    }

    protected virtual void Dispose(bool disposing)
    {
        Logger.Log.Instance.Info($"<{_logKey}> Enter! _isDisposed:{_isDisposed}");
        if (_isDisposed)
        {
            Logger.Log.Instance.Warn($"<{_logKey}> Already disposed");
            return;
        }
        // Only the explicit Dispose path stops the thread and disposes the token source. The
        // finalizer passes false and only sets the flag.
        if (disposing)
        {
            Stop();
            _cancellationTokenSource.Dispose();
        }

        _isDisposed = true;
        Logger.Log.Instance.Info($"<{_logKey}> End! _isDisposed:{_isDisposed}");
    }

    /// <summary>
    /// Runs only if Dispose was never called, because Dispose suppresses finalization.
    /// </summary>
    ~MessageProcessor()
    {
        Dispose(false);
    }
}
