/*
 * Runs one speech-to-text recording session at a time: start and stop requests from the controller
 * or the debug panel are queued on the WPF dispatcher and then serialized by a single semaphore. A
 * session captures PCM frames from the microphone the controller selects, pushes them through a
 * bounded channel into a Google streaming recognizer, and forwards each transcript to the
 * controller and the diagnostic listeners. A duration timer, a debounced microphone-change check,
 * streaming failures and capture failures all end the session through the same stop routine.
 * Cleanup cancels the session's tokens at once and then stops the session in the background.
 */
using Google.Api.Gax.Grpc;
using Grpc.Core;
using Ixvalin;
using RoomsHost.Common.Services.VoiceInput;
using RoomsHost.Common.UIControllers;
using RoomsHost.Service.Base;
using RoomsHost.Utils.Logger;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;
using System.Windows;

namespace RoomsHost.Common.Services
{
    public sealed class VoiceInputService : ServiceBase<UIVoiceInputController>
    {
        /// <summary>
        /// The audio channel buffers at most 50 frames and drops the oldest frame when full, so
        /// slow streaming loses early audio instead of blocking the capture callback.
        /// </summary>
        private const int AudioChannelCapacity = 50;
        /// <summary>
        /// Serves both as the fallback for non-positive requests and as the upper bound in
        /// NormalizeMaxDuration.
        /// </summary>
        private const int DefaultMaxDurationSeconds = 180;
        private const string DefaultLanguageCode = "en-US";
        /// <summary>
        /// Requested codes outside this list, compared ignoring case, fall back to
        /// DefaultLanguageCode.
        /// </summary>
        private static readonly string[] SupportedLanguageCodes = { "en-US", "zh-CN" };

        /// <summary>
        /// A count of one serializes start, stop, device validation, streaming-error handling,
        /// capture failure and cleanup, and each holder releases it in a finally. It is not
        /// reentrant, so code that already holds it must call StopSessionAsync directly and never
        /// StopRecordingAsync.
        /// </summary>
        private readonly SemaphoreSlim _lifecycleGate = new SemaphoreSlim(1, 1);
        /// <summary>
        /// At most one session is current, and it is only replaced or cleared while the gate is
        /// held. Callbacks compare against it by reference so that late events from a replaced
        /// session are ignored.
        /// </summary>
        private VoiceSession _activeSession;
        /// <summary>
        /// Holds the token source of the latest pending device-change check. It is swapped
        /// atomically so that each new change cancels the previous delay.
        /// </summary>
        private CancellationTokenSource _deviceChangeValidation;
        /// <summary>
        /// Set by OnClean and cleared by OnInit. While it is set, RunOnDispatcher drops work,
        /// StartRecordingAsync refuses, and streaming cancellations count as expected.
        /// </summary>
        private bool _isCleaning;

        public override string KeyWord => "[VoiceInput]" + base.KeyWord;

        /// <summary>
        /// The diagnostic events are raised through PublishDiagnostic, so a throwing listener is
        /// logged and does not break the session.
        /// </summary>
        public event Action<bool> DiagnosticRecordingStateChanged;
        public event Action<string, bool, float> DiagnosticTranscriptionUpdated;
        public event Action<Ixvalin.EVoiceInputError, string> DiagnosticErrorOccurred;

        /// <summary>
        /// Returns a trimmed value, or an empty string when the controller returns null.
        /// </summary>
        public string ActiveMicrophoneId => Controller.GetActiveMicrophoneId()?.Trim() ?? string.Empty;

        public string ActiveMicrophoneName => Controller.GetActiveMicrophoneName()?.Trim() ?? string.Empty;

        public bool IsActiveMicrophoneAvailable => Controller.IsActiveMicrophoneAvailable();

        /// <summary>
        /// Takes the same path as a controller request, but labels the session "debug-panel". The
        /// method returns before the work runs, because the start is only queued.
        /// </summary>
        public void StartDiagnosticRecording(int maxDurationSeconds, string languageCode)
        {
            LogInfo(
                "Event=StartRequestReceived,Source=DebugPanel," +
                $"MaxDurationSeconds={maxDurationSeconds}," +
                $"LanguageCode={languageCode}");
            RunOnDispatcher(
                () => StartRecordingAsync(maxDurationSeconds, languageCode, "debug-panel"));
        }

        public void StopDiagnosticRecording()
        {
            LogInfo("Event=StopRequestReceived,Source=DebugPanel");
            RunOnDispatcher(StopRecordingAsync);
        }

        /// <summary>
        /// Clearing the flag first lets the service start sessions again after an earlier clean.
        /// </summary>
        protected override void OnInit(LogTransInfo logTransInfo)
        {
            _isCleaning = false;
            Controller.OnVoiceRecordingRequested +=
                OnRecordingRequested;
            Controller.OnVoiceRecordingStopRequested +=
                OnRecordingStopRequested;
            Controller.MicrophoneConfigurationChanged +=
                OnMicrophoneConfigurationChanged;
            LogInfo("Event=ServiceInitialized");
        }

        /// <summary>
        /// The flag is set before anything else so that RunOnDispatcher drops new work. Handlers
        /// are then detached and any pending device check is cancelled. BeginCleanup returns before
        /// the session has actually stopped.
        /// </summary>
        protected override void OnClean(LogTransInfo logTransInfo)
        {
            LogInfo(
                "Event=ServiceCleanupRequested," +
                $"HasActiveSession={_activeSession != null}");
            _isCleaning = true;
            Controller.OnVoiceRecordingRequested -=
                OnRecordingRequested;
            Controller.OnVoiceRecordingStopRequested -=
                OnRecordingStopRequested;
            Controller.MicrophoneConfigurationChanged -=
                OnMicrophoneConfigurationChanged;
            _deviceChangeValidation?.Cancel();
            _deviceChangeValidation?.Dispose();
            _deviceChangeValidation = null;
            BeginCleanup();
        }

        private void OnRecordingRequested(int maxDurationSeconds, string primaryLanguageCode)
        {
            LogInfo(
                "Event=StartRequestReceived,Source=Ixvalin," +
                $"MaxDurationSeconds={maxDurationSeconds}," +
                $"LanguageCode={primaryLanguageCode}");
            RunOnDispatcher(
                () => StartRecordingAsync(maxDurationSeconds, primaryLanguageCode, "ixvalin"));
        }

        private void OnRecordingStopRequested()
        {
            LogInfo("Event=StopRequestReceived,Source=Ixvalin");
            RunOnDispatcher(StopRecordingAsync);
        }

        /// <summary>
        /// Debounces device changes. The exchange installs a fresh token source and cancels the one
        /// it replaced, so only the last change in a burst survives the 250 ms delay. For example,
        /// with events at 0 ms and 100 ms, the first delay is cancelled and validation runs at
        /// about 350 ms.
        /// </summary>
        private void OnMicrophoneConfigurationChanged(object sender, EventArgs args)
        {
            LogInfo(
                "Event=MicrophoneConfigurationChanged," +
                $"ActiveDeviceId={Controller.GetActiveMicrophoneId()?.Trim()}," +
                $"IsAvailable={Controller.IsActiveMicrophoneAvailable()}");
            var validation = Interlocked.Exchange(
                ref _deviceChangeValidation,
                new CancellationTokenSource());
            validation?.Cancel();
            validation?.Dispose();

            var current = _deviceChangeValidation;
            RunOnDispatcher(
                () => ValidateActiveMicrophoneAfterIxvalinUpdateAsync(current));
        }

        /// <summary>
        /// A superseded pass ends quietly in the catch below. The finally clears and disposes the
        /// token source only if the field still holds it. A replaced source was already disposed by
        /// the handler that replaced it, and OnClean disposes the last one itself.
        /// </summary>
        private async Task ValidateActiveMicrophoneAfterIxvalinUpdateAsync(
            CancellationTokenSource validation)
        {
            try
            {
                // Waits briefly before reading the controller's device state, and this wait is the
                // only step the token can cancel.
                await Task.Delay(TimeSpan.FromMilliseconds(250), validation.Token);
                await ValidateActiveMicrophoneAsync();
            }
            catch (OperationCanceledException)
            {
                // A newer IXVALIN update superseded this validation pass.
            }
            finally
            {
                if (Interlocked.CompareExchange(
                        ref _deviceChangeValidation,
                        null,
                        validation) == validation)
                {
                    validation.Dispose();
                }
            }
        }

        /// <summary>
        /// Must run under the gate. Any current session is stopped first, with notification. The
        /// API key and the microphone are then checked before any session exists, so a missing key
        /// or device only sends an error. After that, resources are set up in order: capture
        /// initialization, recognizer initialization, the streaming loop, and finally the capture
        /// start.
        /// </summary>
        private async Task StartRecordingAsync(
            int maxDurationSeconds,
            string requestedLanguageCode,
            string requestSource)
        {
            await _lifecycleGate.WaitAsync();
            try
            {
                if (_isCleaning)
                {
                    LogInfo(
                        "Event=StartRequestIgnored,Source=" + requestSource +
                        ",Reason=ServiceCleaning");
                    return;
                }

                // A start while recording replaces the running session instead of being refused.
                if (_activeSession != null)
                {
                    LogSession(_activeSession, "RestartExistingSession");
                    await StopSessionAsync(_activeSession,
                        notifyStopped: true, waitForStreaming: true);
                }

                var apiKey = Controller.getApiKey()?.Trim();
                if (string.IsNullOrWhiteSpace(apiKey))
                {
                    LogError(
                        "Event=StartFailed,Source=" + requestSource +
                        ",Reason=MissingApiKey");
                    SendError(EVoiceInputError.RECOGNITION_FAILED,
                        "Speech recognition API key is not configured.");
                    return;
                }

                LogInfo(
                    "Event=ApiKeyResolved,Source=" + requestSource +
                    ",IsConfigured=True");

                var microphoneId = Controller.GetActiveMicrophoneId()?.Trim();
                var microphoneName = Controller.GetActiveMicrophoneName()?.Trim();
                var isAvailable = Controller.IsActiveMicrophoneAvailable();
                LogInfo(
                    "Event=IxvalinDeviceSnapshot," +
                    $"Source={requestSource},DeviceId={microphoneId}," +
                    $"HasDeviceName={!string.IsNullOrWhiteSpace(microphoneName)}," +
                    $"IsAvailable={isAvailable}");
                // A blank id and an unavailable device both count as no microphone.
                if (string.IsNullOrWhiteSpace(microphoneId) || !isAvailable)
                {
                    SendError(EVoiceInputError.NO_MICROPHONE,
                        "The IXVALIN-selected microphone is not available.");
                    return;
                }

                var session = new VoiceSession(
                    microphoneId,
                    NormalizeLanguageCode(requestedLanguageCode),
                    NormalizeMaxDuration(maxDurationSeconds),
                    requestSource);
                // The session becomes current before its capture exists, because the frame and
                // transcript callbacks drop anything whose session is not current.
                _activeSession = session;

                LogSession(
                    session,
                    "SessionCreated",
                    $"RequestedLanguageCode={requestedLanguageCode},ApiKeyConfigured=True");
                try
                {
                    InitializeSessionResources(session);
                    LogSession(session, "CaptureInitializeStarted");
                    // On a failed capture init, the recording-true notification has not been sent
                    // yet, so the stop below passes notifyStopped false and the error is reported
                    // instead.
                    if (!await session.AudioCapture.InitializeAsync(session.MicrophoneId))
                    {
                        var captureError = session.AudioCapture.LastError;
                        LogSession(
                            session,
                            "CaptureInitializeFailed",
                            $"ErrorCode={captureError?.Error}," +
                                $"Reason={captureError?.Message}");
                        await StopSessionAsync(session,
                            notifyStopped: false, waitForStreaming: false);
                        SendError(
                            captureError?.Error
                                ?? EVoiceInputError.RECOGNITION_FAILED,
                            captureError?.Message
                                ?? "Unable to initialize Windows audio capture.",
                            session);
                        return;
                    }
                    LogSession(session, "CaptureInitialized");

                    LogSession(session, "GoogleRecognizerInitializeStarted");
                    await session.SpeechRecognizer.InitializeAsync(
                        apiKey, session.LanguageCode, session.Cancellation.Token);
                    LogSession(session, "GoogleRecognizerInitialized");
                    // The streaming loop is not awaited here. It runs for the life of the session,
                    // and StopSessionAsync waits for it or cancels it.
                    session.StreamingTask = RunStreamingAsync(session);

                    LogSession(session, "CaptureStartRequested");
                    // Capture starts only after the recognizer is reading. Frames that arrive
                    // before IsRecording is set below are still discarded by OnPcmFrameCaptured.
                    if (!session.AudioCapture.Start())
                    {
                        var captureError = session.AudioCapture.LastError;
                        LogSession(
                            session,
                            "CaptureStartFailed",
                            $"ErrorCode={captureError?.Error}," +
                                $"Reason={captureError?.Message}");
                        await StopSessionAsync(session,
                            notifyStopped: false, waitForStreaming: false);
                        SendError(
                            captureError?.Error
                                ?? EVoiceInputError.RECOGNITION_FAILED,
                            captureError?.Message
                                ?? "Unable to start Windows audio capture.",
                            session);
                        return;
                    }

                    session.IsRecording = true;
                    LogSession(session, "RecordingStateNotifyIxvalin", "IsRecording=True");
                    Controller.notifyRecordingState(true);
                    PublishDiagnostic(
                        () => DiagnosticRecordingStateChanged?.Invoke(true));
                    // The duration timer is not awaited here. It is cancelled through
                    // DurationCancellation when the session stops.
                    session.DurationTask = EnforceDurationAsync(session);
                    LogSession(session, "RecordingStarted");
                }
                catch (Exception error)
                {
                    LogError($"SessionId={session.Id}," +
                        $"Event=StartFailed,Exception={error}");
                    await StopSessionAsync(session,
                        notifyStopped: false, waitForStreaming: false);
                    SendError(MapStartError(error),
                        SafeErrorMessage(error,
                            "Unable to start voice input."),
                        session);
                }
            }
            finally
            {
                _lifecycleGate.Release();
            }
        }

        /// <summary>
        /// Stops with notification and lets the recognizer drain for up to 5 s after the input
        /// ends, so final transcripts can still arrive. A stop with no session only logs.
        /// </summary>
        private async Task StopRecordingAsync()
        {
            await _lifecycleGate.WaitAsync();
            try
            {
                if (_activeSession != null)
                {
                    await StopSessionAsync(_activeSession,
                        notifyStopped: true, waitForStreaming: true);
                }
                else
                {
                    LogInfo("Event=StopRequestIgnored,Reason=NoActiveSession");
                }
            }
            finally
            {
                _lifecycleGate.Release();
            }
        }

        /// <summary>
        /// Runs only while the current session is recording. The session stops if the controller's
        /// device id now differs, ignoring case, or if the device is unavailable. That stop does
        /// not send recording false, and the NO_MICROPHONE error is reported instead.
        /// </summary>
        private async Task ValidateActiveMicrophoneAsync()
        {
            await _lifecycleGate.WaitAsync();
            try
            {
                var session = _activeSession;
                if (session == null || !session.IsRecording)
                {
                    return;
                }

                var activeDeviceId = Controller.GetActiveMicrophoneId()?.Trim();
                var isAvailable = Controller.IsActiveMicrophoneAvailable();
                var isSameDevice = string.Equals(
                    activeDeviceId,
                    session.MicrophoneId,
                    StringComparison.OrdinalIgnoreCase);
                LogSession(
                    session,
                    "ValidateDevice",
                    $"ActiveDeviceId={activeDeviceId},IsAvailable={isAvailable}," +
                        $"IsSameDevice={isSameDevice}");
                if (!isAvailable || !isSameDevice)
                {
                    await StopSessionAsync(session,
                        notifyStopped: false, waitForStreaming: false);
                    SendError(
                        EVoiceInputError.NO_MICROPHONE,
                        "The IXVALIN-selected microphone was removed or changed while voice input was active.",
                        session);
                }
            }
            finally
            {
                _lifecycleGate.Release();
            }
        }

        /// <summary>
        /// Both handlers capture this session, so frames or failures from a replaced capture carry
        /// their own session and are filtered out. A failure is queued through the dispatcher and
        /// then takes the gate in FailCaptureAsync.
        /// </summary>
        private void InitializeSessionResources(VoiceSession session)
        {
            session.AudioCapture = new WindowsVoiceAudioCapture();
            session.AudioCapture.FrameCaptured +=
                bytes => OnPcmFrameCaptured(session, bytes);
            session.AudioCapture.Failed += error =>
                RunOnDispatcher(() => FailCaptureAsync(session, error));
            session.SpeechRecognizer = new GoogleVoiceSpeechRecognizer();
        }

        /// <summary>
        /// Frames are accepted only for the current session while it is recording and not stopping.
        /// On a bounded channel that drops the oldest item, TryWrite fails only after the writer is
        /// completed. The counters therefore count accepted frames, and the first accepted frame is
        /// logged once.
        /// </summary>
        private void OnPcmFrameCaptured(VoiceSession session, byte[] pcm)
        {
            if (!ReferenceEquals(_activeSession, session) ||
                !session.IsRecording ||
                session.IsStopping)
            {
                return;
            }

            if (session.AudioChannel.Writer.TryWrite(pcm))
            {
                var frameCount = Interlocked.Increment(
                    ref session.AudioQuantumCount);
                Interlocked.Add(ref session.CapturedPcmBytes, pcm.Length);
                if (frameCount == 1)
                {
                    LogSession(session, "FirstAudioFrameCaptured",
                        $"PcmBytes={pcm.Length}");
                }
            }
        }

        /// <summary>
        /// Cancellations during a stop or cleanup, and gRPC Cancelled during a stop, are only
        /// logged. Other errors are kept only if the session is not stopping.
        /// </summary>
        private async Task RunStreamingAsync(VoiceSession session)
        {
            LogSession(session, "GoogleStreamingStarted");
            Exception streamingError = null;
            try
            {
                await session.SpeechRecognizer.RunAsync(
                    session.AudioChannel.Reader,
                    (text, isFinal, confidence, segmentCount) =>
                        SendTranscript(session, text, isFinal, confidence,
                            segmentCount),
                    session.Cancellation.Token);
            }
            catch (OperationCanceledException) when (session.IsStopping || _isCleaning)
            {
                LogSession(session, "GoogleStreamingCancelled");
            }
            catch (RpcException error)
                when (error.StatusCode == StatusCode.Cancelled && session.IsStopping)
            {
                LogSession(session, "GoogleStreamingCancelledByStop");
            }
            catch (Exception error)
            {
                if (!session.IsStopping)
                {
                    LogError($"SessionId={session.Id}," +
                        $"Event=GoogleStreamingFailed,Exception={error}");
                    streamingError = error;
                }
            }
            finally
            {
                LogSession(session, "GoogleStreamingEnded");
                if (streamingError != null)
                {
                    // The error handler is started but not awaited, so this task can finish even
                    // while a stop that holds the gate is waiting for it.
                    RunSafelyAsync(() => HandleStreamingErrorAsync(
                        session, streamingError));
                }
            }
        }

        /// <summary>
        /// Drops transcripts from replaced or stopping sessions. Only the text length is logged,
        /// never the text itself.
        /// </summary>
        private void SendTranscript(
            VoiceSession session,
            string text,
            bool isFinal,
            float confidence,
            int segmentCount)
        {
            if (!ReferenceEquals(_activeSession, session) || session.IsStopping)
            {
                return;
            }

            LogSession(
                session,
                "TranscriptionNotifyIxvalin",
                $"IsFinal={isFinal},SegmentCount={segmentCount}," +
                    $"TextLength={text.Length},Confidence={confidence:0.000}");
            Controller.notifyTranscriptionUpdate(text, isFinal, confidence);
            PublishDiagnostic(
                () => DiagnosticTranscriptionUpdated?.Invoke(
                    text, isFinal, confidence));
        }

        /// <summary>
        /// Waits the normalized duration and then takes the ordinary stop path with notification.
        /// For example, a request of 600 s is normalized to 180 s, so recording ends after three
        /// minutes. The flag check covers a cancellation that lands just as the delay completes.
        /// </summary>
        private async Task EnforceDurationAsync(VoiceSession session)
        {
            try
            {
                await Task.Delay(
                    TimeSpan.FromSeconds(session.MaxDurationSeconds),
                    session.DurationCancellation.Token);
                if (!session.DurationCancellation.IsCancellationRequested)
                {
                    LogSession(session, "MaxDurationReached");
                    await StopRecordingAsync();
                }
            }
            catch (OperationCanceledException)
            {
            }
        }

        /// <summary>
        /// Checks the session again under the gate, because a stop or restart may have ended it
        /// after the failure was queued.
        /// </summary>
        private async Task HandleStreamingErrorAsync(
            VoiceSession session,
            Exception error)
        {
            await _lifecycleGate.WaitAsync();
            try
            {
                if (!ReferenceEquals(_activeSession, session) || session.IsStopping)
                {
                    return;
                }

                await StopSessionAsync(session,
                    notifyStopped: false, waitForStreaming: false);
                SendError(MapStreamingError(error),
                    SafeErrorMessage(error, "Speech recognition failed."),
                    session);
            }
            finally
            {
                _lifecycleGate.Release();
            }
        }

        /// <summary>
        /// The caller must hold the gate. A session that is already stopping and no longer current
        /// returns at once, so a repeated stop of a replaced session does nothing.
        /// </summary>
        private async Task StopSessionAsync(
            VoiceSession session,
            bool notifyStopped,
            bool waitForStreaming)
        {
            if (!ReferenceEquals(_activeSession, session) && session.IsStopping)
            {
                return;
            }

            // Set before teardown so that the frame, transcript and failure callbacks ignore this
            // session from here on.
            session.IsStopping = true;
            session.IsRecording = false;
            LogSession(
                session,
                "RecordingStopping",
                $"NotifyIxvalinStopped={notifyStopped},WaitForStreaming={waitForStreaming}");
            session.DurationCancellation.Cancel();
            // Disposing the capture stops new frames. Completing the writer then tells the
            // recognizer's reader that input has ended, which is what allows a graceful finish.
            session.AudioCapture?.Dispose();
            session.AudioCapture = null;
            session.AudioChannel.Writer.TryComplete();

            var streamingFinished = true;
            if (session.StreamingTask != null)
            {
                // With waitForStreaming true, this can hold the gate for up to 10 s: 5 s of grace
                // and 5 s after cancellation.
                streamingFinished = await WaitForTaskCompletionAsync(
                    session.StreamingTask,
                    session.Cancellation,
                    waitForStreaming,
                    TimeSpan.FromSeconds(5));
            }
            else
            {
                // A setup failure before the streaming loop started leaves nothing to wait for, so
                // the token is cancelled directly.
                session.Cancellation.Cancel();
            }

            if (streamingFinished)
            {
                DisposeStreamingResources(session);
            }
            else
            {
                LogSession(session, "GoogleStreamingCancellationTimeout");
                // If the loop ignores cancellation past the timeout, disposal is deferred until it
                // ends, so its token and recognizer are not disposed while still in use.
                RunSafelyAsync(
                    () => DisposeStreamingResourcesWhenCompletedAsync(session));
            }

            if (ReferenceEquals(_activeSession, session))
            {
                _activeSession = null;
            }

            // Recording false is sent only on stop paths where the controller was earlier told
            // recording true.
            if (notifyStopped)
            {
                LogSession(session, "RecordingStateNotifyIxvalin", "IsRecording=False");
                Controller.notifyRecordingState(false);
                PublishDiagnostic(
                    () => DiagnosticRecordingStateChanged?.Invoke(false));
            }

            LogSession(
                session,
                "RecordingStopped",
                $"AudioQuantumCount={Interlocked.Read(ref session.AudioQuantumCount)}," +
                    $"CapturedPcmBytes={Interlocked.Read(ref session.CapturedPcmBytes)}");
        }

        /// <summary>
        /// Returns true once the task has finished and false if it is still running after
        /// cancellation and a second timeout. With graceful completion allowed and a 5 s timeout,
        /// it waits 5 s, cancels, and waits up to 5 s more. Without it, it cancels at once and
        /// waits up to 5 s.
        /// </summary>
        internal static async Task<bool> WaitForTaskCompletionAsync(
            Task task,
            CancellationTokenSource cancellation,
            bool allowGracefulCompletion,
            TimeSpan timeout)
        {
            if (allowGracefulCompletion)
            {
                var finishedDuringGracePeriod =
                    await Task.WhenAny(task, Task.Delay(timeout)) == task;
                if (finishedDuringGracePeriod)
                {
                    await ObserveTaskAsync(task);
                    return true;
                }
            }

            cancellation.Cancel();
            var finishedAfterCancellation =
                await Task.WhenAny(task, Task.Delay(timeout)) == task;
            if (!finishedAfterCancellation)
            {
                return false;
            }

            await ObserveTaskAsync(task);
            return true;
        }

        /// <summary>
        /// Awaits the task and discards any exception, including cancellation, so the callers in
        /// this class never throw from awaiting a finished loop.
        /// </summary>
        private static async Task ObserveTaskAsync(Task task)
        {
            try
            {
                await task;
            }
            catch (OperationCanceledException)
            {
            }
            catch
            {
            }
        }

        /// <summary>
        /// Run only after the streaming loop has ended or been given up on, because the recognizer
        /// and both tokens belong to it.
        /// </summary>
        private static void DisposeStreamingResources(VoiceSession session)
        {
            session.SpeechRecognizer?.Dispose();
            session.SpeechRecognizer = null;
            session.Cancellation.Dispose();
            session.DurationCancellation.Dispose();
        }

        private static async Task DisposeStreamingResourcesWhenCompletedAsync(
            VoiceSession session)
        {
            if (session.StreamingTask != null)
            {
                await ObserveTaskAsync(session.StreamingTask);
            }

            DisposeStreamingResources(session);
        }

        /// <summary>
        /// Cancels the tokens at once, without the gate, so a start or a stream in progress
        /// unblocks. The gated stop is then queued through RunSafelyAsync rather than
        /// RunOnDispatcher, because RunOnDispatcher drops all work once the cleaning flag is set.
        /// </summary>
        private void BeginCleanup()
        {
            _activeSession?.Cancellation.Cancel();
            _activeSession?.DurationCancellation.Cancel();
            RunSafelyAsync(StopForCleanupAsync);
        }

        private async Task StopForCleanupAsync()
        {
            await _lifecycleGate.WaitAsync();
            try
            {
                if (_activeSession != null)
                {
                    await StopSessionAsync(_activeSession,
                        notifyStopped: false, waitForStreaming: false);
                }
                LogInfo("Event=ServiceCleaned");
            }
            finally
            {
                _lifecycleGate.Release();
            }
        }

        /// <summary>
        /// Uses the error code carried by a VoiceInputException, and RECOGNITION_FAILED for any
        /// other error.
        /// </summary>
        private async Task FailCaptureAsync(VoiceSession session, Exception error)
        {
            await _lifecycleGate.WaitAsync();
            try
            {
                if (!ReferenceEquals(_activeSession, session) || session.IsStopping)
                {
                    return;
                }

                await StopSessionAsync(session,
                    notifyStopped: false, waitForStreaming: false);
                var errorCode = error is VoiceInputException voiceError
                    ? voiceError.Error
                    : EVoiceInputError.RECOGNITION_FAILED;
                SendError(errorCode,
                    SafeErrorMessage(error, "Microphone capture failed."),
                    session);
            }
            finally
            {
                _lifecycleGate.Release();
            }
        }

        /// <summary>
        /// Falls back to the given text when the message is empty or whitespace.
        /// </summary>
        private static string SafeErrorMessage(Exception error, string fallback)
        {
            return string.IsNullOrWhiteSpace(error.Message) ? fallback : error.Message;
        }

        /// <summary>
        /// For example, 0 or -5 becomes 180, 60 stays 60, and 600 is capped at 180.
        /// </summary>
        private static int NormalizeMaxDuration(int value)
        {
            return value <= 0
                ? DefaultMaxDurationSeconds
                : Math.Min(value, DefaultMaxDurationSeconds);
        }

        /// <summary>
        /// A match is returned exactly as given, so "ZH-cn" passes through in that casing. Null and
        /// unknown codes become "en-US".
        /// </summary>
        private static string NormalizeLanguageCode(string value)
        {
            return SupportedLanguageCodes.Contains(
                value, StringComparer.OrdinalIgnoreCase)
                ? value
                : DefaultLanguageCode;
        }

        /// <summary>
        /// Checked in order: the code carried by a VoiceInputException, then PERMISSION_DENIED for
        /// access errors, then the streaming mapping.
        /// </summary>
        private static EVoiceInputError MapStartError(Exception error)
        {
            if (error is VoiceInputException voiceError)
                return voiceError.Error;
            if (error is UnauthorizedAccessException)
                return EVoiceInputError.PERMISSION_DENIED;
            return MapStreamingError(error);
        }

        /// <summary>
        /// Only gRPC Unknown, DeadlineExceeded and Unavailable map to NETWORK_ERROR. All other
        /// errors, including other gRPC codes, map to RECOGNITION_FAILED.
        /// </summary>
        private static EVoiceInputError MapStreamingError(Exception error)
        {
            if (error is RpcException rpcError && (rpcError.StatusCode == StatusCode.Unknown
                || rpcError.StatusCode == StatusCode.DeadlineExceeded
                || rpcError.StatusCode == StatusCode.Unavailable))
            {
                return EVoiceInputError.NETWORK_ERROR;
            }
            return EVoiceInputError.RECOGNITION_FAILED;
        }

        /// <summary>
        /// Passing the session adds its id and source to the log line. The controller is notified
        /// before the diagnostic listeners.
        /// </summary>
        private void SendError(
            EVoiceInputError error,
            string message,
            VoiceSession session = null)
        {
            var sessionInfo = session == null
                ? string.Empty
                :
                ",SessionId=" + session.Id + ",Source=" +
                session.RequestSource;
            LogError(
                "Event=ErrorNotifyIxvalin" + sessionInfo +
                $",ErrorCode={error},Reason={message}");
            Controller.notifyError(error, message);
            PublishDiagnostic(
                () => DiagnosticErrorOccurred?.Invoke(error, message));
        }

        private void PublishDiagnostic(Action notification)
        {
            try
            {
                notification();
            }
            catch (Exception error)
            {
                LogError($"Event=DiagnosticListenerFailed,Exception={error}");
            }
        }

        /// <summary>
        /// Writes comma-separated key=value pairs, and the details are appended only when they are
        /// not blank.
        /// </summary>
        private void LogSession(
            VoiceSession session,
            string phase,
            string details = null)
        {
            const string sessionInfo = "SessionId=";
            const string source = ",Source=";
            const string language = ",LanguageCode=";
            const string duration = ",MaxDurationSeconds=";
            LogInfo(
                sessionInfo + session.Id + ",Event=" + phase +
                source + session.RequestSource +
                language + session.LanguageCode +
                duration + session.MaxDurationSeconds +
                (string.IsNullOrWhiteSpace(details) ? string.Empty :
                    ("," + details)));
        }

        /// <summary>
        /// Drops work while cleaning. Without a WPF application, or when already on the dispatcher
        /// thread, it runs inline up to the action's first await. Otherwise it is queued with
        /// BeginInvoke, and the caller never waits for the result.
        /// </summary>
        private void RunOnDispatcher(Func<Task> action)
        {
            if (_isCleaning)
            {
                return;
            }

            var dispatcher = Application.Current?.Dispatcher;
            if (dispatcher == null || dispatcher.CheckAccess())
            {
                RunSafelyAsync(action);
            }
            else
            {
                dispatcher.BeginInvoke(new Func<Task>(() => RunSafelyAsync(action)));
            }
        }

        /// <summary>
        /// Logs any exception from the action, so the tasks that callers discard never fault
        /// unobserved.
        /// </summary>
        private async Task RunSafelyAsync(Func<Task> action)
        {
            try
            {
                await action();
            }
            catch (Exception error)
            {
                LogError($"Event=UnhandledLifecycleException,Exception={error}");
            }
        }

        /// <summary>
        /// Holds the state of one recording. The counters are public fields so they can be passed
        /// by ref to Interlocked.
        /// </summary>
        private sealed class VoiceSession
        {
            public long AudioQuantumCount;
            public long CapturedPcmBytes;

            public VoiceSession(
                string microphoneId,
                string languageCode,
                int maxDurationSeconds,
                string requestSource)
            {
                // Takes the first eight hex digits of a new GUID, which is enough to match up log
                // lines for one session.
                Id = Guid.NewGuid().ToString("N").Substring(0, 8);
                MicrophoneId = microphoneId;
                LanguageCode = languageCode;
                MaxDurationSeconds = maxDurationSeconds;
                RequestSource = requestSource;
                // Configured for a single writer, the capture callback, and a single reader, the
                // recognizer loop.
                AudioChannel = Channel.CreateBounded<byte[]>(
                    new BoundedChannelOptions(AudioChannelCapacity)
                    {
                        SingleReader = true,
                        SingleWriter = true,
                        FullMode = BoundedChannelFullMode.DropOldest
                    });
            }

            public string Id { get; }
            public string MicrophoneId { get; }
            public string LanguageCode { get; }
            public int MaxDurationSeconds { get; }
            public string RequestSource { get; }
            public Channel<byte[]> AudioChannel { get; }
            /// <summary>
            /// Set to null by StopSessionAsync after disposal.
            /// </summary>
            public WindowsVoiceAudioCapture AudioCapture { get; set; }
            public GoogleVoiceSpeechRecognizer SpeechRecognizer { get; set; }
            public Task StreamingTask { get; set; }
            public Task DurationTask { get; set; }
            /// <summary>
            /// Cancels recognizer initialization and the streaming loop. DurationCancellation stops
            /// only the timer. DisposeStreamingResources disposes both.
            /// </summary>
            public CancellationTokenSource Cancellation { get; } =
                new CancellationTokenSource();
            public CancellationTokenSource DurationCancellation { get; } =
                new CancellationTokenSource();
            /// <summary>
            /// IsRecording is true only from a successful capture start until the stop begins.
            /// IsStopping is never reset, so a stopped session stays inert.
            /// </summary>
            public bool IsRecording { get; set; }
            public bool IsStopping { get; set; }
        }
    }
}
