/*
 * Works as a XAML markup extension that turns a string key plus up to five positional arguments
 * into a OneWay binding to a BindingExpressionDataI18NKeys source. Arguments that are Bindings or
 * other markup extensions are wrapped and read through the target object. Other arguments are
 * fixed values. The source formats the localized string again each time Value is read, so culture
 * changes and argument updates reach the target.
 */
using RoomsHost.Utils.MVVM;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace RoomsHost.I18N
{
    public class I18NKeyBindingExtension : BindingMarkupExtension<DependencyObject>
    {
        private readonly object[] args;
        /// <summary>
        /// These overloads let XAML supply zero to five positional arguments, which become the
        /// format arguments in the order given.
        /// </summary>
        public I18NKeyBindingExtension() : this(new object[0]) { }
        public I18NKeyBindingExtension(object arg) : this(new object[] { arg }) { }
        public I18NKeyBindingExtension(object arg0, object arg1) : this(new object[] { arg0, arg1 }) { }
        public I18NKeyBindingExtension(object arg0, object arg1, object arg2) : this(new object[] { arg0, arg1, arg2 }) { }
        public I18NKeyBindingExtension(object arg0, object arg1, object arg2, object arg3) : this(new object[] { arg0, arg1, arg2, arg3 }) { }
        public I18NKeyBindingExtension(object arg0, object arg1, object arg2, object arg3, object arg4) : this(new object[] { arg0, arg1, arg2, arg3, arg4 }) { }
        private I18NKeyBindingExtension(object[] args)
        {
            this.args = args;
        }
        ~I18NKeyBindingExtension()
        {
        }
        public I18NKeys Key { get; set; }
        protected override object? HandleProvideValue(IServiceProvider serviceProvider, IProvideValueTarget provideValueTarget, DependencyObject dependencyObject)
        {
            List<BindingArgument> bindingArgs = new List<BindingArgument>();
            bool isStaticArg = true;
            foreach (var arg in this.args)
            {
                if (arg is Binding binding)
                {
                    // Without a target object a dynamic argument cannot be read, so it is skipped,
                    // and the arguments after it shift down one position in the format.
                    if (dependencyObject == null)
                        continue;
                    isStaticArg = false;
                    // This makes the binding raise TargetUpdated. The base source class handles
                    // that event on dependencyObject by re-raising Value.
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
            // In a style Setter with dynamic arguments, the extension itself is returned and no
            // binding is created here.
            if (provideValueTarget.TargetObject is Setter && !isStaticArg)
            {
                return this;
            }
            // Each target gets a separate source holding this key and these arguments.
            return new Binding("Value")
            {
                Source = new BindingExpressionDataI18NKeys(this.Key, bindingArgs, dependencyObject),
                Mode = BindingMode.OneWay,
            }.ProvideValue(serviceProvider);
        }
        private class BindingExpressionDataI18NKeys : BindingExpressionData<I18NKeys, string>
        {
            public BindingExpressionDataI18NKeys(I18NKeys key, IEnumerable<BindingArgument> bindingArgs, DependencyObject dependencyObject) : base(key, bindingArgs, dependencyObject)
            {
            }
            /// <summary>
            /// Each argument's current value is converted to text, with null becoming an empty
            /// string. The strings are then passed as format arguments to the key's localization
            /// lookup.
            /// </summary>
            public override string Value => key.GetLocalizationString(bindingArgs.Select(b => (b.Value ?? string.Empty).ToString()!).ToArray());
        }
    }
}
