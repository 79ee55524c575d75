// Stand-in for Google.Cloud.Speech.V1 (Google's speech-to-text client, not served here): the
// members that GoogleVoiceSpeechRecognizer calls. The stream checks its call like the service
// (API key header, config first), takes the audio, and answers with the responses queued through
// SpeechClient.QueueResponse, one per received audio chunk and the rest when the request side
// completes; with nothing queued it answers nothing.
using System.Collections.Concurrent;
using System.Threading.Channels;
using Google.Api.Gax.Grpc;
using Grpc.Core;

namespace Google.Cloud.Speech.V1;

public sealed class SpeechClientBuilder
{
    public ChannelCredentials ChannelCredentials { get; set; }

    /// <summary>
    /// With no ChannelCredentials this still builds; the real builder falls back to application
    /// default credentials.
    /// </summary>
    public SpeechClient Build() => new SpeechClient(ChannelCredentials);
}

public class SpeechClient
{
    private static readonly ConcurrentQueue<StreamingRecognizeResponse> QueuedResponses = new();

    internal SpeechClient(ChannelCredentials credentials)
    {
        Credentials = credentials;
    }

    internal ChannelCredentials Credentials { get; }

    /// <summary>
    /// Queues a response that a later streaming call hands back once audio has arrived.
    /// </summary>
    public static void QueueResponse(StreamingRecognizeResponse response) => QueuedResponses.Enqueue(response);

    public virtual StreamingRecognizeStream StreamingRecognize(CallSettings callSettings = null)
    {
        var headers = new Metadata();
        callSettings?.HeaderMutation?.Invoke(headers);
        var apiKey = headers.GetValue("x-goog-api-key");
        return new StreamingRecognizeStream(apiKey, callSettings?.CancellationToken ?? CancellationToken.None);
    }

    public sealed class StreamingRecognizeStream : IDisposable
    {
        private readonly Channel<StreamingRecognizeResponse> _responses = Channel.CreateUnbounded<StreamingRecognizeResponse>();
        private readonly string _apiKey;
        private readonly CancellationToken _callToken;
        private bool _hasConfig;
        private bool _isCompleted;
        private bool _isDisposed;
        private long _audioBytes;

        internal StreamingRecognizeStream(string apiKey, CancellationToken callToken)
        {
            _apiKey = apiKey;
            _callToken = callToken;
        }

        public Task WriteAsync(StreamingRecognizeRequest request)
        {
            _callToken.ThrowIfCancellationRequested();
            if (_isDisposed || _isCompleted)
            {
                throw new InvalidOperationException("The request stream is completed.");
            }
            // Only a blank key fails here; the real service also rejects keys it does not
            // recognize.
            if (string.IsNullOrWhiteSpace(_apiKey))
            {
                Fail(StatusCode.Unauthenticated, "The request is missing a valid API key.");
                return Task.CompletedTask;
            }
            if (!_hasConfig)
            {
                if (request.StreamingConfig?.Config == null || request.AudioContent != null)
                {
                    Fail(StatusCode.InvalidArgument, "The first request must carry only the streaming config.");
                    return Task.CompletedTask;
                }
                // The config's fields go unchecked here; the real service rejects, for example, a
                // config without a language code.
                _hasConfig = true;
                return Task.CompletedTask;
            }
            if (request.StreamingConfig != null)
            {
                Fail(StatusCode.InvalidArgument, "The streaming config must be sent only once.");
                return Task.CompletedTask;
            }
            if (request.AudioContent is { Length: > 0 } audio)
            {
                _audioBytes += audio.Length;
                if (QueuedResponses.TryDequeue(out var response))
                {
                    _responses.Writer.TryWrite(response);
                }
            }
            return Task.CompletedTask;
        }

        public Task WriteCompleteAsync()
        {
            _isCompleted = true;
            if (_audioBytes > 0)
            {
                while (QueuedResponses.TryDequeue(out var response))
                {
                    _responses.Writer.TryWrite(response);
                }
            }
            _responses.Writer.TryComplete();
            return Task.CompletedTask;
        }

        public ResponseStream GetResponseStream() => new ResponseStream(_responses.Reader, _callToken);

        public void Dispose()
        {
            _isDisposed = true;
            _responses.Writer.TryComplete(new RpcException(new Status(StatusCode.Cancelled, "The call was disposed.")));
        }

        private void Fail(StatusCode code, string detail)
            => _responses.Writer.TryComplete(new RpcException(new Status(code, detail)));
    }

    public sealed class ResponseStream
    {
        private readonly ChannelReader<StreamingRecognizeResponse> _reader;
        private readonly CancellationToken _callToken;

        internal ResponseStream(ChannelReader<StreamingRecognizeResponse> reader, CancellationToken callToken)
        {
            _reader = reader;
            _callToken = callToken;
        }

        public StreamingRecognizeResponse Current { get; private set; }

        public async ValueTask<bool> MoveNextAsync(CancellationToken cancellationToken = default)
        {
            using var linked = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken, _callToken);
            try
            {
                if (!await _reader.WaitToReadAsync(linked.Token) || !_reader.TryRead(out var response))
                {
                    return false;
                }
                Current = response;
                return true;
            }
            catch (ChannelClosedException ex) when (ex.InnerException is RpcException rpc)
            {
                throw rpc;
            }
        }
    }
}
