/*
 * Adds a guarded two-phase lifecycle on top of RoomsBaseClass. Init runs three abstract hooks in
 * order and marks the instance Inited, and Clean runs two cleanup hooks and marks it Cleaned. Each
 * phase shares one LogTransInfo across its start, hook and end log lines. Init also reports
 * constructor and init timings to the lifecycle debug manager.
 */
using System.Runtime.CompilerServices;

using RoomsHost.Common.Enums;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.Manager;

namespace RoomsHost.Utils.Base;

public abstract class RoomsLifecycleClass : RoomsBaseClass
{
    /// <summary>
    /// Changed only by Init and Clean.
    /// </summary>
    public LifecycleState LifecycleState { get; private set; }
    private DateTime startInitDateTime = DateTime.UtcNow;
    private DateTime endInitDateTime = DateTime.UtcNow;

    protected RoomsLifecycleClass() { }

    public void Init()
    {
        // Only Inited causes an early return, so an instance in the Cleaned state runs the full
        // Init again.
        if (LifecycleState == LifecycleState.Inited)
        {
            LogInfo("Return,[RoomsLifecycleMonitor],This ViewModel has been inited,return");
            return;
        }
        LogTransInfo logTransInfo = new();
        startInitDateTime = DateTime.UtcNow;
        LogInfo($"Start,[RoomsLifecycleMonitor]", logTransInfo);
        LogInfo("Start,BeforeOnInit", logTransInfo);
        BeforeOnInit(logTransInfo);
        LogInfo("End,BeforeOnInit", logTransInfo);
        LogInfo("Start,OnInit", logTransInfo);
        OnInit(logTransInfo);
        LogInfo("End,OnInit", logTransInfo);
        LogInfo("Start,AfterOnInit", logTransInfo);
        AfterOnInit(logTransInfo);
        LogInfo("End,AfterOnInit", logTransInfo);
        // Set only after all three hooks return. If a hook throws, the state is left unchanged and
        // a later Init reruns every hook.
        LifecycleState = LifecycleState.Inited;
        endInitDateTime = DateTime.UtcNow;
        // Reports again under the HashCode key used by the base constructor, now adding the start
        // and end times of init.
        RoomsLifecycleDebugManager.Insert(GetType().ToString(), this.HashCode, constructorDateTime, startInitDateTime, endInitDateTime);
        LogInfo("End,[RoomsLifecycleMonitor]", logTransInfo);
    }

    protected abstract void BeforeOnInit(LogTransInfo logTransInfo);
    protected abstract void OnInit(LogTransInfo logTransInfo);
    protected abstract void AfterOnInit(LogTransInfo logTransInfo);
    public void Clean()
    {
        // Calling Clean before Init, or calling it a second time, only logs and returns.
        if (LifecycleState != LifecycleState.Inited)
        {
            LogInfo("Return,[RoomsLifecycleMonitor],This ViewModel should init first,return");
            return;
        }
        LogTransInfo logTransInfo = new();
        LogInfo($"Start,[RoomsLifecycleMonitor]", logTransInfo);
        LogInfo("Start,OnClean", logTransInfo);
        OnClean(logTransInfo);
        LogInfo("End,OnClean", logTransInfo);
        LogInfo("Start,AfterOnClean", logTransInfo);
        AfterOnClean(logTransInfo);
        LogInfo("End,AfterOnClean", logTransInfo);
        // As with Init, the state changes only after both hooks have returned.
        LifecycleState = LifecycleState.Cleaned;
        LogInfo("End,[RoomsLifecycleMonitor]", logTransInfo);
    }

    protected abstract void OnClean(LogTransInfo logTransInfo);
    protected abstract void AfterOnClean(LogTransInfo logTransInfo);
}
