using Ixvalin;
using RoomsHost.Common.Services;
using RoomsHost.Service;
using RoomsHost.Tests.Common;
using RoomsHost.Tests.DranoNex;
using RoomsHost.Utils.Logger;
using Xunit;

namespace RoomsHost.Tests.App.Services;

[Collection("NativeCore")]
public class DeviceServicesTests
{
    public DeviceServicesTests() => TestLog.Ensure();

    [Fact]
    public void ADiagnosisRunsOnceAtATime()
    {
        // Not initialised: its Init also reaches the banner service, which needs WPF.
        var service = new DiagnosisService();
        var running = new List<bool>();
        var lines = new List<string>();
        service.OnRunningStateChanged += running.Add;
        service.OnOutputAppended += lines.Add;
        // The host's main thread is kept busy, so the run's reports wait and it goes on.
        using var host = new TestHost("1.0.0.0");
        var busy = new ManualResetEventSlim();
        host.dispatchToMainThread(new Wait(busy));
        try
        {
            service.StartLocalBasicDiagnosis(new LogTransInfo());
            Assert.Equal(new[] { true }, running);
            Assert.Single(lines, line => line.StartsWith("Started "));
            service.StartFullDiagnosis(new LogTransInfo());
            Assert.Equal("Diagnosis is already running.", lines.Last());
        }
        finally
        {
            service.CancelDiagnosis(new LogTransInfo());
            busy.Set();
        }
    }

    private sealed class Wait(ManualResetEventSlim busy) : global::DranoNex.IUiDispatchOperation
    {
        public bool invoke() => busy.Wait(5000);
    }

    [Fact]
    public void TheSipAudioDumpIsTurnedOnForUnlinkedMeetingsOnly()
    {
        var service = new AudioDumpService();
        service.SetAudioDumpForSipMeeting(true);
        Assert.NotEqual(0, service.Controller.getAudioDumpEnableTimestamp(ERseMeetingType.MeetingTypeUnlink));
        Assert.Equal(0, service.Controller.getAudioDumpEnableTimestamp(ERseMeetingType.MeetingTypePstn));
        service.SetAudioDumpForSipMeeting(false);
        Assert.Equal(0, service.Controller.getAudioDumpEnableTimestamp(ERseMeetingType.MeetingTypeUnlink));
    }

    [Fact]
    public void UltrasonicPlaysThroughTheHostsProviderWithTheAccountsConfig()
    {
        // The home reads the account's flags on start.
        CommonServiceCenter.RoomsFeatureFlagService.UpdateFeatureFlags(new LogTransInfo());
        var service = new UltrasonicService();
        service.Init();
        var states = new Calls<EUltrasonicState>();
        service.Controller.OnUltrasonicStateChanged += states.Add;
        try
        {
            // Start's speaker probe is Windows only: the controller is started as Start starts it,
            // with no probe answered, so the provider still holds its placeholder speaker.
            service.Controller.start();
            states.Next(state => state == EUltrasonicState.PLAYING);
            Assert.Equal(EUltrasonicState.PLAYING, service.CurrentUltrasonicState);
            // The placeholder's volume (-1) plays with the lower-volume gain.
            Assert.Contains("gain=0.35", service.CurrentUltrasonicRuntimeInfo);
        }
        finally
        {
            service.Clean();
        }
    }

    [Fact]
    public void TheUserGuideServicesControllerTellsWhenItsGuideListChanges()
    {
        var service = new RoomsUserGuideService();
        service.Init();
        var updates = new Calls<bool>();
        service.Controller.OnGuideListUpdate += () => updates.Add(true);
        try
        {
            service.Controller.exposureGuide(service.Controller.getGuides().First().id);
            Assert.True(updates.Next());
        }
        finally
        {
            service.Controller.clearExposure();
            service.Clean();
        }
    }
}
