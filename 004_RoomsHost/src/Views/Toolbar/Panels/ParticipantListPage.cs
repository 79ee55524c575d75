/*
 * Holds a participant-list page with an index and a Selected flag that notifies bindings. Also
 * holds an equality comparer that treats participant items with equal PId values as the same.
 */
using RoomsHost.UserControls.Touch.ParticipantList;
using RoomsHost.ViewModels;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Web;
using System.Windows;
using System.Windows.Controls;

namespace RoomsHost.Views.Toolbar.Panels
{
    public class ParticipantListPage : ViewModelBase
    {
        public int Index { get; set; }
        private bool _selected;
        public bool Selected
        {
            get => _selected;
            set
            {
                _selected = value;
                // Notifies on every assignment, even when the value is unchanged.
                OnPropertyChanged(nameof(Selected));
            }
        }
    }

    internal class ParticipantComparer : IEqualityComparer<ParticipantItemData>
    {
        public bool Equals(ParticipantItemData x, ParticipantItemData y)
        {
            return x.PId.Equals(y.PId);
        }

        public int GetHashCode(ParticipantItemData obj)
        {
            return GetHashCode();
        }
    }
}
