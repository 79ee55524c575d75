using NativeCore;

namespace Ixvalin;

// The native core's controller factories (stubs/NativeCore stands in for the native core).

public partial interface IControllerFactory
{
    static IControllerFactory getInstance() => Core.Instance<IControllerFactory>();
}

public partial interface IViewModelControllerFactory
{
    static IViewModelControllerFactory getInstance() => Core.Instance<IViewModelControllerFactory>();
}
