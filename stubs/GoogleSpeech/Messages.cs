// Stand-in for Google.Cloud.Speech.V1 (see SpeechClient.cs): the request and response messages,
// with only the fields that GoogleVoiceSpeechRecognizer reads and writes.
using Google.Protobuf;
using Google.Protobuf.Collections;

namespace Google.Cloud.Speech.V1;

public sealed class StreamingRecognizeRequest
{
    public StreamingRecognitionConfig StreamingConfig { get; set; }

    /// <summary>
    /// Unset audio is null in this stub; Google.Protobuf message classes default a bytes field to
    /// ByteString.Empty.
    /// </summary>
    public ByteString AudioContent { get; set; }
}

public sealed class StreamingRecognitionConfig
{
    public RecognitionConfig Config { get; set; }

    public bool InterimResults { get; set; }
}

public sealed class RecognitionConfig
{
    public Types.AudioEncoding Encoding { get; set; }

    public int SampleRateHertz { get; set; }

    public int AudioChannelCount { get; set; }

    public string LanguageCode { get; set; } = string.Empty;

    public bool EnableAutomaticPunctuation { get; set; }

    public RepeatedField<string> AlternativeLanguageCodes { get; } = new();

    public static class Types
    {
        public enum AudioEncoding
        {
            EncodingUnspecified = 0,
            Linear16 = 1,
        }
    }
}

public sealed class StreamingRecognizeResponse
{
    public RepeatedField<StreamingRecognitionResult> Results { get; } = new();
}

public sealed class StreamingRecognitionResult
{
    public bool IsFinal { get; set; }

    public RepeatedField<SpeechRecognitionAlternative> Alternatives { get; } = new();
}

public sealed class SpeechRecognitionAlternative
{
    public string Transcript { get; set; } = string.Empty;

    public float Confidence { get; set; }
}
