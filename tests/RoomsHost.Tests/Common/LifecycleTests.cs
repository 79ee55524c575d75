using RoomsHost.Common.Enums;
using RoomsHost.Utils.Base;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.Manager;
using Xunit;

namespace RoomsHost.Tests.Common;

public class LifecycleTests
{
    public LifecycleTests() => TestLog.Ensure();

    /// <summary>
    /// Records every lifecycle hook in the order it runs.
    /// </summary>
    private sealed class Recorder : RoomsLifecycleClass
    {
        public List<string> Calls { get; } = new();
        public bool FailOnInit { get; set; }
        protected override void BeforeOnInit(LogTransInfo logTransInfo) => Calls.Add("Before");
        protected override void OnInit(LogTransInfo logTransInfo)
        {
            Calls.Add("Init");
            if (FailOnInit) throw new InvalidOperationException("init failed");
        }
        protected override void AfterOnInit(LogTransInfo logTransInfo) => Calls.Add("After");
        protected override void OnClean(LogTransInfo logTransInfo) => Calls.Add("Clean");
        protected override void AfterOnClean(LogTransInfo logTransInfo) => Calls.Add("AfterClean");
    }

    [Fact]
    public void InitRunsOnceUntilCleanAndCleanNeedsInit()
    {
        var item = new Recorder();
        // Constructing the object registers it with the debug monitor under its hash code.
        Assert.Contains(RoomsLifecycleDebugManager.RoomsLifecycleMonitors, m => m.HashCode == item.HashCode);

        // Clean before any Init is ignored: the state stays UnSet and no hook runs.
        item.Clean();
        Assert.Equal(LifecycleState.UnSet, item.LifecycleState);
        item.Init();
        // A second Init while Inited runs no hook.
        item.Init();
        Assert.Equal(LifecycleState.Inited, item.LifecycleState);
        item.Clean();
        item.Clean();
        Assert.Equal(LifecycleState.Cleaned, item.LifecycleState);
        // Init after Clean runs all three init phases again.
        item.Init();
        Assert.Equal(new[] { "Before", "Init", "After", "Clean", "AfterClean", "Before", "Init", "After" }, item.Calls);
    }

    [Fact]
    public void FailedInitLeavesStateAndRetriesAllPhases()
    {
        var item = new Recorder { FailOnInit = true };
        // The exception propagates, After never runs and the state stays UnSet, so the retry runs
        // Before and Init once more.
        Assert.Throws<InvalidOperationException>(item.Init);
        Assert.Equal(LifecycleState.UnSet, item.LifecycleState);

        item.FailOnInit = false;
        item.Init();
        Assert.Equal(LifecycleState.Inited, item.LifecycleState);
        Assert.Equal(new[] { "Before", "Init", "Before", "Init", "After" }, item.Calls);
    }

    [Fact]
    public void MonitorForgetsRemovedObjects()
    {
        RoomsLifecycleDebugManager.Insert("Probe", -4242);
        Assert.Contains(RoomsLifecycleDebugManager.RoomsLifecycleMonitors, m => m.HashCode == -4242 && m.ClassName == "Probe");
        // Remove takes only the hash code, so the entry is matched by that alone.
        RoomsLifecycleDebugManager.Remove(-4242);
        Assert.DoesNotContain(RoomsLifecycleDebugManager.RoomsLifecycleMonitors, m => m.HashCode == -4242);
    }
}
