/*
 * Adds a numeric Value to icon items. The value flows one way from the view model path named by
 * ValueBindingName. Value has no public setter, so only that binding or ClearValue changes it. The
 * binding is rebuilt each time the view model changes, after the base class has bound IsEnabled
 * and IsLocked.
 */
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

using RoomsHost.Utils;
using Logger = RoomsHost.Utils.Logger;

namespace RoomsHost.Views.Toolbar.Items;

public abstract class ItemAbstractIconValue<TItemTemplateType, TViewModel> : ItemAbstractIcon<TItemTemplateType, TViewModel> where TItemTemplateType : Visual where TViewModel : class
{
    public abstract string ValueBindingName { get; }
    public abstract void ValueChanging(double value);
    public abstract void ValueChanged(double value);

    /// <summary>
    /// Read-only from code. The one-way binding made in OnViewModelChanged sets it.
    /// </summary>
    public double Value { get => (double)GetValue(ValueProperty); }

    /// <summary>
    /// Each closed generic type gets its own static registration of "Value". Every change is logged
    /// with its old and new numbers before PropertyChanged is raised.
    /// </summary>
    public static readonly DependencyProperty ValueProperty =
        DependencyProperty.Register(nameof(Value), typeof(double), typeof(ItemAbstractIconValue<TItemTemplateType, TViewModel>), new PropertyMetadata(0.0, (s, e) =>
        {
            Logger.Log.Instance.Info($"ItemAbstractIconValue value old:{e.OldValue} new:{e.NewValue}");
            if (s is ItemAbstractIconValue<TItemTemplateType, TViewModel> item)
            {
                item.OnPropertyChanged(nameof(Value));
            }
        }));

    public ItemAbstractIconValue(int index) : base(index) { }

    protected override void OnViewModelChanged()
    {
        // The base call comes first, so IsEnabled and IsLocked are bound before Value. The early
        // return below would otherwise skip nothing from the base.
        base.OnViewModelChanged();
        if (ViewModel == null || string.IsNullOrWhiteSpace(ValueBindingName))
        {
            BindingOperations.ClearBinding(this, ValueProperty);
            // Clearing drops Value back to its default of 0.0.
            ClearValue(ValueProperty);
            return;
        }

        Binding binding = new(ValueBindingName)
        {
            Source = ViewModel,
            Mode = BindingMode.OneWay
        };
        BindingOperations.SetBinding(this, ValueProperty, binding);
    }
}
