using System.Threading.Channels;
using Google.Cloud.Speech.V1;
using RoomsHost.Common.Services.VoiceInput;
using Xunit;

namespace RoomsHost.Tests.Common;

public class SpeechRecognizerTests
{
    public SpeechRecognizerTests() => TestLog.Ensure();

    /// <summary>
    /// Builds one response with a single alternative for each given result.
    /// </summary>
    private static StreamingRecognizeResponse Response(params (string Text, bool IsFinal, float Confidence)[] results)
    {
        var response = new StreamingRecognizeResponse();
        foreach (var (text, isFinal, confidence) in results)
        {
            var result = new StreamingRecognitionResult { IsFinal = isFinal };
            result.Alternatives.Add(new SpeechRecognitionAlternative { Transcript = text, Confidence = confidence });
            response.Results.Add(result);
        }
        return response;
    }

    private static async Task<List<(string, bool, float, int)>> RecognizeAsync(string apiKey, int chunks)
    {
        var transcripts = new List<(string, bool, float, int)>();
        using var recognizer = new GoogleVoiceSpeechRecognizer();
        await recognizer.InitializeAsync(apiKey, "en-US", CancellationToken.None);
        var audio = Channel.CreateUnbounded<byte[]>();
        for (int i = 0; i < chunks; i++)
        {
            audio.Writer.TryWrite(new byte[3200]);
        }
        // Completing the writer lets RunAsync end once the queued chunks are drained.
        audio.Writer.Complete();
        await recognizer.RunAsync(audio.Reader, (text, isFinal, confidence, count) => transcripts.Add((text, isFinal, confidence, count)), CancellationToken.None);
        return transcripts;
    }

    [Fact]
    public async Task StreamedAudioGetsFinalTextFirstJoinedBySegment()
    {
        // Queued responses are handed out in order.
        SpeechClient.QueueResponse(Response(("hel", false, 0f)));
        SpeechClient.QueueResponse(Response(("again", false, 0f), ("hello", true, 0.7f), (", world", true, 0.8f), ("你好", true, 0.6f), ("世界", true, 0.9f)));

        var transcripts = await RecognizeAsync("key", 2);

        // The final results of one response are joined in order into one text, with a count of 4
        // segments, and are reported before that response's interim "again". Every callback
        // reports 0.9 here, whatever its result's own confidence.
        Assert.Equal(new[]
        {
            ("hel", false, 0.9f, 1),
            ("hello, world你好世界", true, 0.9f, 4),
            ("again", false, 0.9f, 1),
        }, transcripts);
    }

    [Fact]
    public async Task NoTextWithoutKeyOrWithoutAudio()
    {
        // With no audio there is no callback at all.
        Assert.Empty(await RecognizeAsync("key", 0));
        SpeechClient.QueueResponse(Response(("hello", true, 0.7f)));
        // An empty key yields no text and leaves the queued response unused.
        Assert.Empty(await RecognizeAsync("", 1));
        // The queued text is still handed out once a valid call streams audio.
        Assert.Equal("hello", Assert.Single(await RecognizeAsync("key", 1)).Item1);
    }
}
