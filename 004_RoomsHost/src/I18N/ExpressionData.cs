/*
 * Links a localized item to one property of one sender object and writes the property again when
 * culture-change notifications arrive. A subclass supplies ReceiveEvent, which does the actual
 * write. An entry is identified by the pair of sender reference and PropertyInfo. Writes for a
 * DependencyObject sender are sent through its dispatcher.
 */
using System.Reflection;
using System.Windows;

namespace RoomsHost.I18N
{
    internal abstract class ExpressionData<T> : CultureChangedWeakEventListenerAbstract
    {
        protected readonly object sender;
        protected readonly PropertyInfo propertyInfo;

        public T BindingObject { get; set; } = default!;
        public string[] FormatParams { get; set; }
        public ExpressionData(T bindingObject, object sender, PropertyInfo propertyInfo, params string[] formatParams)
        {
            this.BindingObject = bindingObject;
            this.sender = sender;
            this.propertyInfo = propertyInfo;
            this.FormatParams = formatParams;
        }

        ~ExpressionData()
        {
        }

        public bool Equals(object sender, PropertyInfo propertyInfo)
        {
            // Both comparisons are by reference, so the same property on a different sender
            // instance counts as a different entry.
            return this.sender == sender &&
                this.propertyInfo == propertyInfo;
        }

        public override void ReceiveWeakEvent()
        {
            if(sender is DependencyObject dependencyObject)
            {
                // Dispatcher.Invoke is synchronous and runs ReceiveEvent on the object's own
                // thread, because a DependencyObject may only be changed there.
                dependencyObject.Dispatcher.Invoke(() => ReceiveEvent());
            }
            else
            {
                ReceiveEvent();
            }
        }

        protected abstract void ReceiveEvent();
    }
}
