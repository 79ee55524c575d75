/*
 * Works as a XAML markup extension that turns a font key plus up to five positional arguments into
 * a OneWay binding to a BindingExpressionDataI18NFonts source. Binding and markup-extension
 * arguments are wrapped so they are evaluated against the target object. Plain values are kept as
 * fixed arguments. The source rebuilds its Value on each read and re-raises it when notified, so
 * the target follows culture changes.
 */
using RoomsHost.Utils.MVVM;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace RoomsHost.I18N
{
    public class I18NFontBindingExtension : BindingMarkupExtension<DependencyObject>
    {
        private readonly object[] args;
        /// <summary>
        /// These constructors exist so that XAML can pass zero to five positional arguments. All of
        /// them collect the arguments into one array.
        /// </summary>
        public I18NFontBindingExtension() : this(new object[0]) { }
        public I18NFontBindingExtension(object arg) : this(new object[] { arg }) { }
        public I18NFontBindingExtension(object arg0, object arg1) : this(new object[] { arg0, arg1 }) { }
        public I18NFontBindingExtension(object arg0, object arg1, object arg2) : this(new object[] { arg0, arg1, arg2 }) { }
        public I18NFontBindingExtension(object arg0, object arg1, object arg2, object arg3) : this(new object[] { arg0, arg1, arg2, arg3 }) { }
        public I18NFontBindingExtension(object arg0, object arg1, object arg2, object arg3, object arg4) : this(new object[] { arg0, arg1, arg2, arg3, arg4 }) { }
        private I18NFontBindingExtension(object[] args)
        {
            this.args = args;
        }
        ~I18NFontBindingExtension()
        {
        }
        /// <summary>
        /// This key selects the entry looked up in I18NManager.FontValues.
        /// </summary>
        public I18NFonts Font { get; set; } = default!;
        protected override object? HandleProvideValue(IServiceProvider serviceProvider, IProvideValueTarget provideValueTarget, DependencyObject dependencyObject)
        {
            List<BindingArgument> bindingArgs = new List<BindingArgument>();
            bool isStaticArg = true;
            foreach (var arg in this.args)
            {
                if (arg is Binding binding)
                {
                    // Dynamic arguments need a target object to be evaluated against. Without one
                    // they are dropped, and the remaining arguments move up in order.
                    if (dependencyObject == null)
                        continue;
                    isStaticArg = false;
                    // This makes the binding raise TargetUpdated. The source class subscribes to
                    // that event on dependencyObject and re-raises its Value.
                    binding.NotifyOnTargetUpdated = true;
                    bindingArgs.Add(new BindingArgument.MarkupArgument(dependencyObject, binding));
                }
                else if (arg is MarkupExtension markup)
                {
                    if (dependencyObject == null)
                        continue;
                    isStaticArg = false;
                    bindingArgs.Add(new BindingArgument.MarkupArgument(dependencyObject, markup));
                }
                else
                {
                    bindingArgs.Add(new BindingArgument.ValueArgument(arg));
                }
            }
            // Inside a style Setter with dynamic arguments, the extension itself is returned
            // rather than a binding built here.
            if (provideValueTarget.TargetObject is Setter && !isStaticArg)
            {
                return this;
            }
            // Each use gets its own source object, and the binding always reads its "Value"
            // property.
            return new Binding("Value")
            {
                Source = new BindingExpressionDataI18NFonts(this.Font, bindingArgs, dependencyObject),
                Mode = BindingMode.OneWay,
            }.ProvideValue(serviceProvider);
        }
        private class BindingExpressionDataI18NFonts : BindingExpressionData<I18NFonts, I18NFontValue>
        {
            public BindingExpressionDataI18NFonts(I18NFonts font, IEnumerable<BindingArgument> bindingArgs, DependencyObject dependencyObject) : base(font, bindingArgs, dependencyObject)
            {
            }
            /// <summary>
            /// A null argument value is turned into an empty string before the lookup.
            /// </summary>
            public override I18NFontValue Value => key.GetLocalizationFont(bindingArgs.Select(b => (b.Value ?? string.Empty).ToString()!).ToArray());
        }
    }
}
