/*
 * Streams 16 kHz mono 16-bit PCM audio to Google Cloud Speech-to-Text and reports transcripts
 * through a callback. InitializeAsync must run first: it opens a streaming call with an API key
 * header and sends the recognition configuration. RunAsync then needs that stream; it uploads
 * chunks from the channel while reading responses at the same time, half-closes the upload when
 * the channel completes, and waits for the remaining responses. Final and interim results in each
 * response are published separately, with the top alternatives joined into one string. All
 * instances share one lazily built SpeechClient.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;
using Google.Api.Gax.Grpc;
using Google.Cloud.Speech.V1;
using Google.Protobuf;
using RoomsHost.Utils.Base;

namespace RoomsHost.Common.Services.VoiceInput;

/// <summary>
/// Sends microphone PCM chunks to Google Cloud Speech-to-Text (streaming).
/// </summary>
internal sealed class GoogleVoiceSpeechRecognizer : RoomsBaseClass, IDisposable
{
    /// <summary>
    /// Incoming PCM must match these values: at 16000 samples per second, mono, 2 bytes per sample,
    /// one second is 32000 bytes, so a 3200-byte chunk carries 100 ms.
    /// </summary>
    private const int SampleRate = 16000;
    private const int ChannelCount = 1;

    /// <summary>
    /// Every code here except the primary one (compared ignoring case) becomes an alternative
    /// language: primary "en-US" adds "zh-CN", and a primary code not in this list adds both.
    /// </summary>
    private static readonly string[] SupportedLanguageCodes = ["en-US", "zh-CN"];

    /// <summary>
    /// The factory runs once, on first access from any instance, and ExecutionAndPublication lets
    /// only one thread run it. SecureSsl gives TLS with no call credentials, so authentication
    /// comes only from the per-call header.
    /// </summary>
    private static readonly Lazy<SpeechClient> SharedClient = new(() =>
    {
        var builder = new SpeechClientBuilder();
        builder.ChannelCredentials = Grpc.Core.ChannelCredentials.SecureSsl;
        return builder.Build();
    }, LazyThreadSafetyMode.ExecutionAndPublication);

    private readonly SpeechClient _client = SharedClient.Value;
    private SpeechClient.StreamingRecognizeStream? _stream;

    public override string KeyWord => "[VoiceInput]" + base.KeyWord;

    public async Task InitializeAsync(
        string apiKey,
        string languageCode,
        CancellationToken cancellationToken)
    {
        LogInfo($"InitializeStarted,LanguageCode={languageCode}");
        try
        {
            // grpc-dotnet 스트리밍 호출 headers에 API 키 키/값을 첨부 (gRPC Metadata 표준).
            var callSettings = CallSettings.FromCancellationToken(cancellationToken).WithHeader("x-goog-api-key", apiKey);
            // The cancellation token in callSettings is bound to the whole streaming call, not
            // just this write.
            _stream = _client.StreamingRecognize(callSettings);

            var config = new RecognitionConfig
            {
                Encoding = RecognitionConfig.Types.AudioEncoding.Linear16,
                SampleRateHertz = SampleRate,
                AudioChannelCount = ChannelCount,
                LanguageCode = languageCode,
                EnableAutomaticPunctuation = true,
            };
            config.AlternativeLanguageCodes.Add(SupportedLanguageCodes.Where(code =>
                !string.Equals(code, languageCode, StringComparison.OrdinalIgnoreCase)));

            // This config-only request must be the first message on the stream, with audio only in
            // later requests. InterimResults makes the server also send non-final hypotheses,
            // which reach the callback with isFinal false.
            await _stream.WriteAsync(new StreamingRecognizeRequest
            {
                StreamingConfig = new StreamingRecognitionConfig
                {
                    Config = config,
                    InterimResults = true,
                },
            });

            LogInfo(
                $"InitializeCompleted,SampleRate={SampleRate}," +
                $"ChannelCount={ChannelCount},LanguageCode={languageCode}");
        }
        catch (Exception ex)
        {
            // Failures are logged, the partial stream is released so RunAsync throws, and the
            // exception is passed on to the caller.
            LogError(
                $"InitializeFailed,LanguageCode={languageCode}," +
                $"Exception={ex}");
            _stream?.Dispose();
            _stream = null;
            throw;
        }
    }

    public async Task RunAsync(
        ChannelReader<byte[]> audio,
        Action<string, bool, float, int> onTranscription,
        CancellationToken cancellationToken)
    {
        var stream = _stream
            ?? throw new InvalidOperationException("Speech recognition must be initialized before it is started.");

        LogInfo("StreamingRunStarted");
        try
        {
            // Both tasks start before either is awaited, so responses are read while audio is
            // still being uploaded.
            var requestTask = SendAudioAsync(stream, audio, cancellationToken);
            var responseTask = ReadResponsesAsync(stream, onTranscription, cancellationToken);
            await requestTask;
            LogInfo("RequestStreamCompleting");
            // This half-closes the request side after the channel is drained. Without it the
            // server keeps waiting for audio and responseTask would not finish.
            await stream.WriteCompleteAsync();
            await responseTask;
            LogInfo("StreamingRunCompleted");
        }
        catch (OperationCanceledException)
        {
            LogInfo("StreamingRunCancelled");
        }
        catch (Exception ex)
        {
            LogError($"StreamingRunFailed,Exception={ex}");
        }
        finally
        {
            LogInfo("StreamingRunEnded");
        }
    }

    /// <summary>
    /// Only the stream is released; the shared client stays alive for other instances.
    /// </summary>
    public void Dispose()
    {
        _stream?.Dispose();
        _stream = null;
        LogInfo("Disposed");
    }

    private async Task SendAudioAsync(
        SpeechClient.StreamingRecognizeStream stream,
        ChannelReader<byte[]> audio,
        CancellationToken cancellationToken)
    {
        long chunkCount = 0;
        long pcmBytes = 0;

        try
        {
            // The loop ends when the writer completes the channel. A cancelled token throws
            // OperationCanceledException, which RunAsync catches.
            await foreach (var bytes in audio.ReadAllAsync(cancellationToken))
            {
                await stream.WriteAsync(new StreamingRecognizeRequest
                {
                    AudioContent = ByteString.CopyFrom(bytes),
                });
                chunkCount++;
                pcmBytes += bytes.Length;
            }
        }
        finally
        {
            // Totals are logged from the finally block, so they appear on cancellation and failure
            // as well.
            LogInfo(
                $"AudioUploadEnded,ChunkCount={chunkCount},PcmBytes={pcmBytes}," +
                $"IsCancellationRequested={cancellationToken.IsCancellationRequested}");
        }
    }

    private async Task ReadResponsesAsync(
        SpeechClient.StreamingRecognizeStream stream,
        Action<string, bool, float, int> onTranscription,
        CancellationToken cancellationToken)
    {
        var responseStream = stream.GetResponseStream();
        // MoveNextAsync returns false once the server closes the response stream after the request
        // side is completed.
        while (await responseStream.MoveNextAsync(cancellationToken))
        {
            var response = responseStream.Current;
            LogInfo(
                $"ResponseReceived,ResultCount={response.Results.Count}," +
                $"FinalResultCount={response.Results.Count(result => result.IsFinal)}");
            // Final results are published before interim ones, so a response holding both gives
            // two callbacks in that order.
            PublishResults(
                response.Results.Where(result => result.IsFinal),
                isFinal: true,
                onTranscription);
            PublishResults(
                response.Results.Where(result => !result.IsFinal),
                isFinal: false,
                onTranscription);
        }

        LogInfo("ResponseStreamEnded");
    }

    private static void PublishResults(
        IEnumerable<StreamingRecognitionResult> results,
        bool isFinal,
        Action<string, bool, float, int> onTranscription)
    {
        // Only the first alternative of each result is used. Results with no alternatives or a
        // blank transcript are dropped, and an empty group makes no callback.
        var alternatives = results
            .Where(result => result.Alternatives.Count > 0)
            .Select(result => result.Alternatives[0])
            .Where(alternative => !string.IsNullOrWhiteSpace(alternative.Transcript))
            .ToList();

        if (alternatives.Count == 0)
        {
            return;
        }

        var transcript = JoinTranscriptSegments(alternatives.Select(item => item.Transcript));
        // The confidence comes from the last alternative only. A value of zero or less is replaced
        // by 0.9f.
        var confidence = alternatives[^1].Confidence > 0 ? alternatives[^1].Confidence : 0.9f;
        onTranscription(transcript, isFinal, confidence, alternatives.Count);
    }

    private static string JoinTranscriptSegments(IEnumerable<string> segments)
    {
        var result = string.Empty;
        foreach (var segment in segments)
        {
            var trimmed = segment.Trim();
            if (trimmed.Length == 0)
            {
                continue;
            }

            // No space is inserted at the start, around whitespace, next to a character in the
            // U+3400 to U+9FFF range, or before closing punctuation. For example, "hello" then
            // "world" gives "hello world", "hello" then ", there" gives "hello, there", and "你好"
            // then "world" gives "你好world".
            if (result.Length == 0 ||
                char.IsWhiteSpace(result[^1]) ||
                char.IsWhiteSpace(trimmed[0]) ||
                IsCjk(result[^1]) ||
                IsCjk(trimmed[0]) ||
                ".,!?:;)]}".Contains(trimmed[0]))
            {
                result += trimmed;
            }
            else
            {
                result += " " + trimmed;
            }
        }

        return result;
    }

    /// <summary>
    /// Only characters from U+3400 to U+9FFF count. Characters outside that range, such as kana or
    /// Hangul, still get a space before them.
    /// </summary>
    private static bool IsCjk(char value) => value is >= '\u3400' and <= '\u9fff';
}
