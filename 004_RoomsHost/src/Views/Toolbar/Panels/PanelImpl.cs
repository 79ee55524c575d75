/*
 * Ties one panel to a selection index that is shared with other panels. The panel counts as
 * selected while the selectable's PanelSelectedIndex equals its own index. Every change of that
 * index raises PropertyChanged for IsSelected and unchecks the panel's checkable item once the
 * panel is no longer selected. CreateDataTemplate builds a template whose visual tree is a single
 * element of the generic visual type.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;
using RoomsHost.Views.Toolbar.Items;

namespace RoomsHost.Views.Toolbar.Panels
{
    public class PanelImpl<TPanelTemplateType> : IPanel, INotifyPropertyChanged where TPanelTemplateType : Visual
    {
        private readonly IItemCheckable _itemCheckable;
        private readonly IItemSelectable _itemSelectable;
        private readonly int _index;

        public event PropertyChangedEventHandler PropertyChanged;

        public DataTemplate CreateDataTemplate()
        {
            var dataTemplate = new DataTemplate();
            dataTemplate.VisualTree = new FrameworkElementFactory(typeof(TPanelTemplateType));
            return dataTemplate;
        }

        public bool IsSelected
        {
            get => _itemSelectable.PanelSelectedIndex == _index;
            set
            {
                if (value)
                {
                    _itemSelectable.PanelSelectedIndex = _index;
                }
                else
                {
                    // With ToolbarTabControl as the selectable, assigning the index that is
                    // already selected makes its setter set SelectedIndex to -1, so this path
                    // deselects.
                    if (IsSelected)
                    {
                        _itemSelectable.PanelSelectedIndex = _index;
                    }
                }
            }
        }

        public PanelImpl(IItemCheckable itemCheckable, IItemSelectable itemSelectable, int index)
        {
            this._itemCheckable = itemCheckable;
            this._itemSelectable = itemSelectable;
            this._index = index;
            // The subscription is held for the panel's lifetime and is never removed in the shown
            // code.
            this._itemSelectable.PanelSelectedIndexChanged += _itemSelectable_PanelSelectedIndexChanged;
        }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Runs for every panel on any index change, so each panel re-reads IsSelected instead of
        /// being told which one changed.
        /// </summary>
        private void _itemSelectable_PanelSelectedIndexChanged(object sender, EventArgs e)
        {
            OnPropertyChanged(nameof(IsSelected));
            // Leaving the selection clears the checked state, which keeps a checked item from
            // outliving its open panel.
            if (!IsSelected && _itemCheckable.IsChecked)
            {
                _itemCheckable.IsChecked = false;
            }
        }
    }
}
