/*
 * Base for markup extensions that pass the element they are applied to, cast to T, to
 * HandleProvideValue. Without an IProvideValueTarget, or when the target is a
 * System.Windows.SharedDp placeholder, the extension returns itself so WPF can evaluate it again
 * later.
 */
using System.Windows;
using System.Windows.Markup;

namespace RoomsHost.Utils.MVVM;

public abstract class BindingMarkupExtension<T> : MarkupExtension where T : class
{
    protected abstract object HandleProvideValue(IServiceProvider serviceProvider, IProvideValueTarget provideValueTarget, T t);

    public override object ProvideValue(IServiceProvider serviceProvider)
    {
        if (serviceProvider is not IProvideValueTarget provideValueTarget)
        {
            return this;
        }

        if (provideValueTarget.TargetObject?.GetType().FullName == "System.Windows.SharedDp")
        {
            return this;
        }

        // This is null when the target is not a T; HandleProvideValue must handle that.
        var t = provideValueTarget.TargetObject as T;

        return HandleProvideValue(serviceProvider, provideValueTarget, t);
    }
}
