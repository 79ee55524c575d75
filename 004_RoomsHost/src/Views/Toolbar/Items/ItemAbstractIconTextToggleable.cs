/*
 * Extends the icon-text item with a checked state and checked variants of the caption and icon.
 * IsChecked is a dependency property that can be bound two-way to a view-model property named by
 * IsCheckedBindingName, and that binding is rebuilt whenever the view model changes. Each change
 * of IsChecked raises PropertyChanged for IsChecked and AutomationId and then calls the
 * OnCheckedChanged hook.
 */
using RoomsHost.Common.Enums;
using RoomsHost.I18N;
using RoomsHost.Utils.Logger;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace RoomsHost.Views.Toolbar.Items
{
    public abstract class ItemAbstractIconTextToggleable<TItemTemplateType, TViewModel> : ItemAbstractIconText<TItemTemplateType, TViewModel>, IItemCheckable
        where TItemTemplateType : Visual
        where TViewModel : class
    {
        /// <summary>
        /// Appends "_Checked" while checked, so an id X becomes X_Checked; the IsChecked callback
        /// raises PropertyChanged for AutomationId so consumers see the switch.
        /// </summary>
        public override string AutomationId => base.AutomationId + (IsChecked ? "_Checked" : "");

        public abstract I18NKeys I18NKeyChecked { get; }

        public string TextChecked
        {
            get
            {
                return _textChecked;
            }
            protected set
            {
                _textChecked = value;
                OnPropertyChanged(nameof(TextChecked));
            }
        }

        public abstract DrawingImageResourceKey IconImageSourceChecked { get; }


        public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register(nameof(IsChecked), typeof(bool), typeof(ItemAbstractIconTextToggleable<TItemTemplateType, TViewModel>), new PropertyMetadata(false, OnIsCheckedPropertyChanged));

        public bool IsChecked
        {
            get => (bool)GetValue(IsCheckedProperty);
            set
            {
                SetValue(IsCheckedProperty, value);

                // Bindings write through SetValue directly, so this log line appears only for
                // assignments made in code.
                LogInfo($"IsChecked={value}");
            }
        }

        private static void OnIsCheckedPropertyChanged(DependencyObject s, DependencyPropertyChangedEventArgs e)
        {
            if (s is ItemAbstractIconTextToggleable<TItemTemplateType, TViewModel> eventSource)
            {
                eventSource.OnPropertyChanged("AutomationId");
                eventSource.OnPropertyChanged("IsChecked");

                // OnCheckedChanged runs only for a real true/false flip, after the notifications
                // above have been raised.
                if (e.NewValue is bool newValue && e.OldValue is bool oldValue)
                {
                    if (newValue != oldValue)
                    {
                        eventSource.OnCheckedChanged(newValue);
                    }
                }
            }
        }

        public abstract string IsCheckedBindingName { get; }

        private string _textChecked = string.Empty;


        public ItemAbstractIconTextToggleable(int index) : base(index)
        {
            I18NKeyChecked.BindingExpression(this, x => x.TextChecked);
        }

        public void UpdateI18NKeyChecked()
        {
            I18NKeyChecked.BindingExpression(this, x => x.TextChecked);
        }

        protected virtual void OnCheckedChanged(bool newValue)
        {
        }

        protected override void OnViewModelChanged()
        {
            base.OnViewModelChanged();

            // With no view model or a blank binding name, both the binding and any local value are
            // removed, so IsChecked falls back to its default of false.
            if (ViewModel == null || string.IsNullOrWhiteSpace(IsCheckedBindingName))
            {
                BindingOperations.ClearBinding(this, IsCheckedProperty);
                ClearValue(IsCheckedProperty);
                return;
            }

            Binding Binding_IsChecked = new Binding(IsCheckedBindingName)
            {
                Source = ViewModel,
                Mode = BindingMode.TwoWay,
            };
            BindingOperations.SetBinding(this, IsCheckedProperty, Binding_IsChecked);
        }
    }
}
