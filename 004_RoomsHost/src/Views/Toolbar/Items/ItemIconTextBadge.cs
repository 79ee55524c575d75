/*
 * Adds a numeric badge to a radio-style icon-text item. BadgeNumber is a dependency property
 * bound, in the default mode, to the view-model property named by BadgeNumberBindingName. Its
 * change callback derives the display string BadgeNumberText and raises notifications for both.
 */
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

using RoomsHost.Common.Enums;
using RoomsHost.I18N;

namespace RoomsHost.Views.Toolbar.Items
{
    public abstract class ItemIconTextBadge<TItemTemplateType, TViewModel> : ItemAbstractIconTextRadioable<TItemTemplateType, TViewModel>
        where TItemTemplateType : Visual
        where TViewModel : class
    {
        public abstract string BadgeNumberBindingName { get; }

        public static readonly DependencyProperty BadgeNumberProperty = DependencyProperty.Register(nameof(BadgeNumber), typeof(int), typeof(ItemIconTextBadge<TItemTemplateType, TViewModel>), new PropertyMetadata(0, new PropertyChangedCallback((s,e) =>
        {
            if (s is ItemIconTextBadge<TItemTemplateType, TViewModel> eventSource)
            {
                eventSource.OnPropertyChanged("BadgeNumber");

                if (e.NewValue is int newValue)
                {
                    // Counts above 99 are capped, so 120 becomes "99+" and 7 becomes "7". The
                    // callback fires only on a change, so BadgeNumberText stays null until
                    // BadgeNumber first differs from its default of 0.
                    eventSource.BadgeNumberText = newValue > 99 ? "99+" : ("" + newValue);

                    eventSource.OnPropertyChanged("BadgeNumberText");
                }
            }
        })));
        public int BadgeNumber
        {
            get => (int)GetValue(BadgeNumberProperty);
            set
            {
                SetValue(BadgeNumberProperty, value);
            }
        }

        public string BadgeNumberText { get; set; }


        public ItemIconTextBadge(int index) : base(index)
        {
        }

        protected override void OnViewModelChanged()
        {
            base.OnViewModelChanged();

            // Clearing the local value resets BadgeNumber to 0, which also refreshes
            // BadgeNumberText when the number was not already 0.
            if (ViewModel == null || string.IsNullOrWhiteSpace(BadgeNumberBindingName))
            {
                BindingOperations.ClearBinding(this, BadgeNumberProperty);
                ClearValue(BadgeNumberProperty);
                return;
            }

            Binding Binding_BadgeNumber = new Binding(BadgeNumberBindingName)
            {
                Source = ViewModel,
            };
            BindingOperations.SetBinding(this, BadgeNumberProperty, Binding_BadgeNumber);
        }
    }
}
