/*
 * Declares the GetAwaiter member that C# await looks for; the second form ties the awaiter to a
 * class-typed result.
 */
using System.Runtime.CompilerServices;

namespace RoomsHost.Common.Utils.Threading
{
    public interface IAwaitable<out TAwaiter>
            where TAwaiter : IAwaiter
    {
        TAwaiter GetAwaiter();
    }

    public interface IAwaitable<out TAwaiter, out TResult>
        where TAwaiter : IAwaiter<TResult>
        where TResult : class
    {
        TAwaiter GetAwaiter();
    }
}
