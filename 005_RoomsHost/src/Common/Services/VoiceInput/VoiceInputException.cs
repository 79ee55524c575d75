using System;
using Ixvalin;

namespace RoomsHost.Common.Services.VoiceInput;

/// <summary>
/// A voice input failure with the error code that is reported to the native core.
/// </summary>
public sealed class VoiceInputException : Exception
{
    public VoiceInputException(EVoiceInputError error, string message, Exception innerException = null)
        : base(message, innerException)
    {
        Error = error;
    }

    public EVoiceInputError Error { get; }
}
