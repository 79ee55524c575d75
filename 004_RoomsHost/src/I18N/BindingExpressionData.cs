using System.ComponentModel;
using System.Windows;
using System.Windows.Data;

namespace RoomsHost.I18N
{
    /// <summary>
    /// Binding source whose Value is recomputed from key and the arguments on every read. Raising
    /// PropertyChanged for Value makes the OneWay binding read it again.
    /// </summary>
    internal abstract class BindingExpressionData<T, TValue> : CultureChangedWeakEventListenerAbstract, INotifyPropertyChanged
    {
        protected readonly T key = default!;
        protected IEnumerable<BindingArgument> bindingArgs = default!;
        public abstract TValue Value { get; }

        public BindingExpressionData(T key, IEnumerable<BindingArgument> bindingArgs, DependencyObject dependencyObject)
        {
            this.key = key;
            this.bindingArgs = bindingArgs;
            if(dependencyObject is not null)
            {
                // Target and source updates on the element also refresh Value, so changed argument
                // bindings show up. With a null element only ReceiveWeakEvent calls refresh it.
                Binding.AddTargetUpdatedHandler(dependencyObject, (s, e) => ReceiveWeakEvent());
                Binding.AddSourceUpdatedHandler(dependencyObject, (s, e) => ReceiveWeakEvent());
            }
        }

        ~BindingExpressionData()
        {
        }

        public event PropertyChangedEventHandler? PropertyChanged;
        public override void ReceiveWeakEvent()
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Value)));
        }
    }
}
