using System;

namespace RoomsHost.Utils.QrCodeGenerator;

/// <summary>
/// Argument checks used by the QR code generator.
/// </summary>
internal static class Objects
{
    /// <summary>
    /// Throws when the argument is null.
    /// </summary>
    /// <typeparam name="T">The argument type.</typeparam>
    /// <param name="arg">The argument.</param>
    /// <returns>The argument.</returns>
    internal static T RequireNonNull<T>(T arg)
    {
        return arg ?? throw new ArgumentNullException(nameof(arg));
    }
}
