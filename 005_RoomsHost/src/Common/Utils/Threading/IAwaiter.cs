/*
 * Awaiter side of the await pattern: await checks IsCompleted, otherwise hands its continuation to
 * OnCompleted, then calls GetResult.
 */
using System.Runtime.CompilerServices;

namespace RoomsHost.Common.Utils.Threading
{
    public interface IAwaiter : INotifyCompletion
    {
        bool IsCompleted { get; }

        void GetResult();
    }

    public interface IAwaiter<out TResult> : INotifyCompletion
    where TResult : class
    {
        bool IsCompleted { get; }

        TResult GetResult();
    }
}
