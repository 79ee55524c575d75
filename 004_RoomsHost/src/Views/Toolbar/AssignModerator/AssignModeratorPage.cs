/*
 * Represents one page of the moderator-assignment list: its index, a title style string, the
 * participant entries it holds, and a Selected flag that raises a change notification on every
 * set. StartListening and StopListening forward to each held participant in turn, so the entries
 * on a page update their names and avatars only while the page listens.
 */
using System;
using System.Collections.Generic;
using System.Windows;

using RoomsHost.ViewModels;

namespace RoomsHost.Views.Toolbar.AssignModerator
{
    public class AssignModeratorPage : ViewModelBase
    {
        private bool _selected = false;

        public int Index { get; set; }

        public string ParticipantViewTitleStyle { get; set; } = String.Empty;

        public List<AssignModeratorParticipant> Participants = new List<AssignModeratorParticipant>();

        public bool Selected
        {
            get
            {
                return _selected;
            }
            set
            {
                this._selected = value;
                this.OnPropertyChanged("Selected");
            }
        }

        public void StartListening()
        {
            for (int i = 0; i < Participants.Count; i++)
            {
                Participants[i].StartListening();
            }
        }

        public void StopListening()
        {
            for (int i = 0; i < Participants.Count; i++)
            {
                Participants[i].StopListening();
            }
        }
    }
}
