using System;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Ixvalin;
using NAudio.CoreAudioApi;
using NAudio.Wave;
using NAudio.Wave.SampleProviders;
using RoomsHost.Utils.Base;

namespace RoomsHost.Common.Services.VoiceInput;

/// <summary>
/// Captures the chosen microphone through WASAPI and hands out 16 kHz mono 16-bit PCM frames,
/// the format that the speech recognizer streams.
/// </summary>
internal sealed class WindowsVoiceAudioCapture : RoomsBaseClass, IDisposable
{
    private const int TargetSampleRate = 16000;
    /// <summary>
    /// The HRESULT as a signed int, so it compares directly with COMException.HResult.
    /// </summary>
    private const int AccessDenied = unchecked((int)0x80070005);

    private MMDevice _device;
    private WasapiCapture _capture;
    private BufferedWaveProvider _monoBuffer;
    private ISampleProvider _resampler;
    /// <summary>
    /// One second at 16 kHz. A read takes at most 16000 samples, which is 32000 bytes of PCM.
    /// </summary>
    private float[] _readBuffer = new float[TargetSampleRate];
    private bool _isDisposed;

    public event Action<byte[]> FrameCaptured;

    public event Action<Exception> Failed;

    public override string KeyWord => "[VoiceInput]" + base.KeyWord;

    public VoiceInputException LastError { get; private set; }

    /// <summary>
    /// Opens the microphone with this endpoint id, or the default communications microphone
    /// when the id is blank. False with <see cref="LastError"/> set when it can't be opened.
    /// </summary>
    public Task<bool> InitializeAsync(string microphoneId)
    {
        return Task.Run(() =>
        {
            try
            {
                using var enumerator = new MMDeviceEnumerator();
                _device = string.IsNullOrWhiteSpace(microphoneId)
                    ? enumerator.GetDefaultAudioEndpoint(DataFlow.Capture, Role.Communications)
                    : enumerator.GetDevice(microphoneId);
                // A disabled or unplugged device fails here with NO_MICROPHONE, before any capture
                // object exists.
                if (_device == null || _device.State != DeviceState.Active)
                {
                    LastError = new VoiceInputException(EVoiceInputError.NO_MICROPHONE, "The microphone is not available.");
                    return false;
                }
                // Event-driven capture with a 100 ms buffer, in the device's own mix format.
                _capture = new WasapiCapture(_device, true, 100);
                var format = _capture.WaveFormat;
                // Holds mono float at the device's rate. On overflow, new samples are dropped
                // instead of throwing. Without ReadFully, a read returns only real samples and no
                // padding silence.
                _monoBuffer = new BufferedWaveProvider(WaveFormat.CreateIeeeFloatWaveFormat(format.SampleRate, 1))
                {
                    DiscardOnBufferOverflow = true,
                    ReadFully = false,
                };
                // At 16 kHz the resampler is skipped.
                _resampler = format.SampleRate == TargetSampleRate
                    ? _monoBuffer.ToSampleProvider()
                    : new WdlResamplingSampleProvider(_monoBuffer.ToSampleProvider(), TargetSampleRate);
                _capture.DataAvailable += OnDataAvailable;
                _capture.RecordingStopped += OnRecordingStopped;
                LogInfo($"Initialized,Device={_device.FriendlyName},Format={format}");
                return true;
            }
            catch (Exception ex)
            {
                // Access errors become PERMISSION_DENIED; anything else becomes NO_MICROPHONE.
                LastError = ToVoiceInputException(ex, EVoiceInputError.NO_MICROPHONE);
                LogError($"InitializeFailed,Exception={ex}");
                return false;
            }
        });
    }

    /// <summary>
    /// False with LastError set when not initialized or when recording can't start. Frames then
    /// arrive through FrameCaptured.
    /// </summary>
    public bool Start()
    {
        try
        {
            if (_capture == null)
            {
                LastError = new VoiceInputException(EVoiceInputError.NO_MICROPHONE, "The microphone is not initialized.");
                return false;
            }
            _capture.StartRecording();
            LogInfo("Started");
            return true;
        }
        catch (Exception ex)
        {
            LastError = ToVoiceInputException(ex, EVoiceInputError.RECOGNITION_FAILED);
            LogError($"StartFailed,Exception={ex}");
            return false;
        }
    }

    public void Dispose()
    {
        if (_isDisposed)
        {
            return;
        }
        // Set first, so a repeated Dispose returns at once.
        _isDisposed = true;
        if (_capture != null)
        {
            // Handlers are removed before stopping, so StopRecording raises neither frames nor
            // Failed.
            _capture.DataAvailable -= OnDataAvailable;
            _capture.RecordingStopped -= OnRecordingStopped;
            try
            {
                _capture.StopRecording();
            }
            catch (Exception ex)
            {
                LogWarn($"StopFailed,Exception={ex.Message}");
            }
            _capture.Dispose();
            _capture = null;
        }
        _device?.Dispose();
        _device = null;
        LogInfo("Disposed");
    }

    private void OnDataAvailable(object sender, WaveInEventArgs e)
    {
        if (e.BytesRecorded <= 0)
        {
            return;
        }
        // For example, 960 bytes of stereo 32-bit float is 120 frames, which gives 120 mono
        // samples.
        var mono = DownmixToMono(_capture.WaveFormat, e.Buffer, e.BytesRecorded);
        // Four bytes per float, matching the buffer's IEEE float format.
        var bytes = new byte[mono.Length * 4];
        Buffer.BlockCopy(mono, 0, bytes, 0, bytes.Length);
        _monoBuffer.AddSamples(bytes, 0, bytes.Length);

        // The resampler may return fewer samples than were added, or none. What it holds back
        // comes out on a later callback.
        int count = _resampler.Read(_readBuffer, 0, _readBuffer.Length);
        if (count <= 0)
        {
            return;
        }
        // Little-endian 16-bit, low byte first. For example, 0.5 becomes 16383, which is written
        // as 0xFF, 0x3F.
        var pcm = new byte[count * 2];
        for (int i = 0; i < count; i++)
        {
            // Clamped so samples past full scale saturate at ±32767 instead of wrapping.
            var sample = (short)(Math.Clamp(_readBuffer[i], -1f, 1f) * short.MaxValue);
            pcm[i * 2] = (byte)sample;
            pcm[i * 2 + 1] = (byte)(sample >> 8);
        }
        // Raised on the capture thread, with a new array each time.
        FrameCaptured?.Invoke(pcm);
    }

    private void OnRecordingStopped(object sender, StoppedEventArgs e)
    {
        // A normal stop has no exception, and after Dispose nothing is reported.
        if (e.Exception == null || _isDisposed)
        {
            return;
        }
        LogError($"CaptureFailed,Exception={e.Exception}");
        Failed?.Invoke(ToVoiceInputException(e.Exception, EVoiceInputError.NO_MICROPHONE));
    }

    /// <summary>
    /// Averages the channels of 32-bit float or 16/24/32-bit integer frames.
    /// </summary>
    private static float[] DownmixToMono(WaveFormat format, byte[] buffer, int length)
    {
        int channels = format.Channels;
        int bytesPerSample = format.BitsPerSample / 8;
        // Bytes of a trailing partial frame are ignored.
        int frames = length / (bytesPerSample * channels);
        bool isFloat = format.Encoding == WaveFormatEncoding.IeeeFloat
            || (format is WaveFormatExtensible extensible && extensible.SubFormat == NAudio.Dmo.AudioMediaSubtypes.MEDIASUBTYPE_IEEE_FLOAT);
        var mono = new float[frames];
        for (int frame = 0; frame < frames; frame++)
        {
            float sum = 0;
            for (int channel = 0; channel < channels; channel++)
            {
                int offset = (frame * channels + channel) * bytesPerSample;
                // 24-bit samples are shifted into the top three bytes of an int so the sign lands
                // right, then scaled like 32-bit. Bytes 00 00 40 give 0x40000000, which is 0.5.
                // Other depths add 0 and come out silent.
                sum += bytesPerSample switch
                {
                    4 when isFloat => BitConverter.ToSingle(buffer, offset),
                    4 => BitConverter.ToInt32(buffer, offset) / 2147483648f,
                    3 => ((buffer[offset] << 8) | (buffer[offset + 1] << 16) | (buffer[offset + 2] << 24)) / 2147483648f,
                    2 => BitConverter.ToInt16(buffer, offset) / 32768f,
                    _ => 0f,
                };
            }
            // Averaging, so left 0.5 and right -0.5 give 0.
            mono[frame] = sum / channels;
        }
        return mono;
    }

    private static VoiceInputException ToVoiceInputException(Exception error, EVoiceInputError fallback)
    {
        // An error that is already typed keeps its code. The fallback applies only to other
        // exceptions.
        if (error is VoiceInputException voiceError)
        {
            return voiceError;
        }
        // Access refusal counts as PERMISSION_DENIED whether it comes as
        // UnauthorizedAccessException or as a COMException with this HRESULT.
        var code = error is UnauthorizedAccessException || (error is COMException com && com.HResult == AccessDenied)
            ? EVoiceInputError.PERMISSION_DENIED
            : fallback;
        return new VoiceInputException(code, error.Message, error);
    }
}
