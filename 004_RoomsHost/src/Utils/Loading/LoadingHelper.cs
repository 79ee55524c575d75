/*
 * Tracks one app-wide loading-spinner flag and announces each change through a static event. Show
 * and Hide ignore repeated calls, so subscribers hear only real transitions, and every call is
 * logged with its caller's name.
 */
using RoomsHost.Utils.Logger;
using System;
using System.Runtime.CompilerServices;

namespace RoomsHost.Utils.Loading;

public class LoadingHelper
{
    /// <summary>
    /// Raised with the new IsShow value; the sender is null because the class holds no instance.
    /// </summary>
    public static event EventHandler<bool>? LoadingSpinnerStatusChanged;

    public static bool IsShow { get; private set; } = false;

    /// <summary>
    /// The caller attributes supply the calling member and file, which are used only to name the
    /// caller in the logs.
    /// </summary>
    public static void Show([CallerMemberName] string callerMemberName = "Unknow", [CallerFilePath] string callerFilePath = "Unknow")
    {
        string callerName = Log.GetCallerMethodName(callerFilePath, callerMemberName);

        if (IsShow)
        {
            Log.Instance.Warn($"Caller={callerName},IsShow=true,Return");
            return;
        }

        IsShow = true;
        LoadingSpinnerStatusChanged?.Invoke(null, IsShow);
        Log.Instance.Info($"LoadingHelper.Show,Caller={callerName},End");
    }

    public static void Hide([CallerMemberName] string callerMemberName = "Unknow", [CallerFilePath] string callerFilePath = "Unknow")
    {
        string callerName = Log.GetCallerMethodName(callerFilePath, callerMemberName);

        if (!IsShow)
        {
            Log.Instance.Warn($"Caller={callerName},IsShow=false,Return");
            return;
        }
        IsShow = false;
        LoadingSpinnerStatusChanged?.Invoke(null, IsShow);
        Log.Instance.Info($"LoadingHelper.Hide,Caller={callerName},End");
    }
}
