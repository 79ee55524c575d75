using System.Security.Cryptography;
using System.Text;
using NAudio.CoreAudioApi;
using NAudio.CoreAudioApi.Interfaces;
using RoomsHost.Common.Models;
using RoomsHost.Utils.Logger;

namespace RoomsHost.Common.Helpers;

/// <summary>
/// The default speaker (id, name, mix sample rate, system volume) and the audio endpoint changes
/// Windows reports, through the Core Audio API.
/// </summary>
public static class SpeakerDeviceHelper
{
    private static readonly object monitorLock = new();
    private static MMDeviceEnumerator? monitorEnumerator;
    private static EndpointNotificationClient? notificationClient;
    /// <summary>
    /// Shared by all notifications, so event ids rise by one per raised event across every kind.
    /// </summary>
    private static long lastEventId;

    public static event EventHandler<AudioEndpointChangedEventArgs>? AudioEndpointChanged;

    public static Task<SpeakerDeviceInfo> GetDefaultSpeakerDeviceInfoAsync()
    {
        // Core Audio runs on the thread pool. With no default speaker, GetDefaultAudioEndpoint
        // throws and the task faults.
        return Task.Run(() =>
        {
            using var enumerator = new MMDeviceEnumerator();
            using var device = enumerator.GetDefaultAudioEndpoint(DataFlow.Render, Role.Multimedia);
            using var audioClient = device.AudioClient;
            // The volume scalar 0.0–1.0 becomes 0–100, so 0.374 gives 37.
            return new SpeakerDeviceInfo
            {
                DeviceId = device.ID,
                DeviceName = device.FriendlyName,
                SampleRate = audioClient.MixFormat.SampleRate,
                SystemVolume = (int)Math.Round(device.AudioEndpointVolume.MasterVolumeLevelScalar * 100),
            };
        });
    }

    public static void StartMonitoringAudioEndpoints()
    {
        lock (monitorLock)
        {
            // A second start while monitoring keeps the first registration.
            if (monitorEnumerator != null)
            {
                return;
            }
            // The enumerator lives as long as monitoring does, because the callback is registered
            // on it and removed through it.
            monitorEnumerator = new MMDeviceEnumerator();
            notificationClient = new EndpointNotificationClient();
            monitorEnumerator.RegisterEndpointNotificationCallback(notificationClient);
            Log.Instance.Info("Audio endpoint monitoring started");
        }
    }

    public static void StopMonitoringAudioEndpoints()
    {
        lock (monitorLock)
        {
            if (monitorEnumerator == null)
            {
                return;
            }
            // The same client object that was registered is unregistered before the enumerator is
            // disposed.
            monitorEnumerator.UnregisterEndpointNotificationCallback(notificationClient);
            monitorEnumerator.Dispose();
            monitorEnumerator = null;
            notificationClient = null;
            Log.Instance.Info("Audio endpoint monitoring stopped");
        }
    }

    private static string HashDeviceId(string deviceId)
    {
        byte[] hash = SHA256.HashData(Encoding.UTF8.GetBytes(deviceId ?? string.Empty));
        // Only the first 8 bytes (16 hex characters) of the SHA-256 are kept. Events carry a
        // stable tag per device but not its id. A null id hashes like an empty one.
        return Convert.ToHexString(hash, 0, 8);
    }

    private static string GetDataFlow(string deviceId)
    {
        try
        {
            using var enumerator = new MMDeviceEnumerator();
            using var device = enumerator.GetDevice(deviceId);
            // Opens a new enumerator for every notification.
            return device.DataFlow.ToString();
        }
        catch (Exception)
        {
            // A removed device can no longer be opened.
            return string.Empty;
        }
    }

    private static bool HasDefaultSpeaker()
    {
        using var enumerator = new MMDeviceEnumerator();
        return enumerator.HasDefaultAudioEndpoint(DataFlow.Render, Role.Multimedia);
    }

    private static void Raise(AudioEndpointChangedEventArgs args)
    {
        args.EventId = Interlocked.Increment(ref lastEventId);
        // Handlers run on the thread that delivers the Core Audio notification, not the UI thread.
        AudioEndpointChanged?.Invoke(null, args);
    }

    private sealed class EndpointNotificationClient : IMMNotificationClient
    {
        public void OnDeviceStateChanged(string deviceId, DeviceState newState)
        {
            // State is the raw DeviceState flag value.
            Raise(new AudioEndpointChangedEventArgs
            {
                DeviceIdHash = HashDeviceId(deviceId),
                ChangeType = AudioEndpointChangeType.StateChanged,
                DataFlow = GetDataFlow(deviceId),
                State = (uint)newState,
            });
        }

        public void OnDeviceAdded(string pwstrDeviceId)
        {
            Raise(new AudioEndpointChangedEventArgs
            {
                DeviceIdHash = HashDeviceId(pwstrDeviceId),
                ChangeType = AudioEndpointChangeType.Added,
                DataFlow = GetDataFlow(pwstrDeviceId),
            });
        }

        public void OnDeviceRemoved(string deviceId)
        {
            Raise(new AudioEndpointChangedEventArgs
            {
                DeviceIdHash = HashDeviceId(deviceId),
                ChangeType = AudioEndpointChangeType.Removed,
                DataFlow = GetDataFlow(deviceId),
            });
        }

        public void OnDefaultDeviceChanged(DataFlow flow, Role role, string defaultDeviceId)
        {
            // Only the default speaker matters here; default microphone changes are not reported.
            if (flow != DataFlow.Render)
            {
                return;
            }
            // A default change carries no device id. DefaultDeviceAvailable tells whether a
            // default speaker still exists, and Role distinguishes the per-role calls of one
            // change.
            Raise(new AudioEndpointChangedEventArgs
            {
                DeviceIdHash = string.Empty,
                ChangeType = AudioEndpointChangeType.DefaultRenderDeviceChanged,
                Role = role.ToString(),
                DefaultDeviceAvailable = HasDefaultSpeaker(),
            });
        }

        /// <summary>
        /// Property changes raise nothing.
        /// </summary>
        public void OnPropertyValueChanged(string pwstrDeviceId, PropertyKey key)
        {
        }
    }
}
