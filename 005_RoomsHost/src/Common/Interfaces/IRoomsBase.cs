/*
 * Default interface members build KeyWord from the runtime type name and hash code. For example, a
 * type Foo with hash 42 gives "Foo<42>". DisplayIndex defaults to 9.
 */
using System;

namespace RoomsHost.Common.Interfaces;

public interface IRoomsBase
{
    string KeyWord => $"{TypeName}<{HashCode}>";

    string DeviceId => string.Empty;

    int DisplayIndex => 9;

    bool IsPrimaryWindow => false;

    string TypeName => GetType().Name;

    int HashCode => GetHashCode();
}
