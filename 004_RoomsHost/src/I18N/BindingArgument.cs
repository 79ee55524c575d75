/*
 * Gives a common Value for localization arguments: ValueArgument holds a fixed object, while
 * MarkupArgument gets its value from a MarkupReader built over a target object and a binding or
 * other markup extension.
 */
using System.Windows;
using System.Windows.Markup;

namespace RoomsHost.I18N
{
    internal abstract class BindingArgument
    {
        public abstract object Value { get; }

        ~BindingArgument()
        {
        }

        public class ValueArgument : BindingArgument
        {
            public override object Value { get; }

            public ValueArgument(object value)
            {
                this.Value = value;
            }
        }
        public class MarkupArgument : BindingArgument
        {
            private MarkupReader markupReader = null!;
            /// <summary>
            /// The value is not stored here; each read is forwarded to the reader.
            /// </summary>
            public override object Value => markupReader.Value;
            public MarkupArgument(DependencyObject dependencyObject, MarkupExtension markup)
            {
                this.markupReader = new MarkupReader(dependencyObject, markup);
            }
        }
    }
}
