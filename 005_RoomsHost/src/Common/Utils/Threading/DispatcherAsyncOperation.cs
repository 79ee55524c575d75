using System.Runtime.ExceptionServices;
using System.Windows.Threading;

namespace RoomsHost.Common.Utils.Threading
{
    /// <summary>
    /// A result that another thread reports later; awaiting it resumes on the dispatcher of the
    /// thread that created it. A reported exception is thrown from the await.
    /// </summary>
    public class DispatcherAsyncOperation<T> : DispatcherObject,
        IAwaitable<DispatcherAsyncOperation<T>, T>, IAwaiter<T>
        where T : class
    {
        private readonly object _lock = new object();
        private Action _continuation;
        private Exception _exception;

        private DispatcherAsyncOperation()
        {
        }

        public bool IsCompleted { get; private set; }

        public T Result { get; private set; }

        public static DispatcherAsyncOperation<T> Create(out Action<T, Exception> reportResult)
        {
            var operation = new DispatcherAsyncOperation<T>();
            reportResult = operation.ReportResult;
            return operation;
        }

        public DispatcherAsyncOperation<T> GetAwaiter() => this;

        public T GetResult()
        {
            if (_exception != null)
            {
                ExceptionDispatchInfo.Capture(_exception).Throw();
            }
            return Result;
        }

        public void OnCompleted(Action continuation)
        {
            lock (_lock)
            {
                if (!IsCompleted)
                {
                    _continuation += continuation;
                    return;
                }
            }
            continuation();
        }

        private void ReportResult(T result, Exception exception)
        {
            Action continuation;
            lock (_lock)
            {
                Result = result;
                _exception = exception;
                IsCompleted = true;
                continuation = _continuation;
                _continuation = null;
            }
            if (continuation != null)
            {
                Dispatcher.InvokeAsync(continuation);
            }
        }
    }
}
