/*
 * Lets the user pick one broadcast from a list sorted by name and shown through the default
 * collection view, along with a start time and a duration. The view's filter keeps only Broadcast
 * instances, and unless ShowDeleted is on, only those whose Deleted is 0. Changing ShowDeleted
 * rebuilds the filter and clears the selection when the selected broadcast is filtered out.
 * Whether a broadcast was preselected is passed to the base class.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using BroadcastBL.Model.Models;
using BroadcastBL.UI.Properties;
using D23API.Broadcasts.Models;
using WpfUtils.Windows.BaseViewModels.Dialogs;

namespace BroadcastBL.UI.ViewModels.Dialogs.Broadcasts
{
    public class BroadcastSelectorViewModel : BaseSelectDialogViewModel
    {
        public sealed override string WindowTitle { get; set; }

        public ICollectionView BroadcastsView { get; }
        public List<IBroadcast> Broadcasts { get; }
        public IBroadcast SelectedBroadcast { get; set; }


        public TimeSpan TimeStart { get; set; }


        private TimeSpan _duration;

        /// <summary>
        /// This setter raises the notification on every assignment, even when the value is
        /// unchanged.
        /// </summary>
        public TimeSpan Duration
        {
            get { return _duration; }
            set
            {
                _duration = value;
                OnPropertyChanged("Duration");
            }
        }



        private bool _showDeleted;

        public bool ShowDeleted
        {
            get { return _showDeleted; }
            set
            {
                if (value == _showDeleted) return;
                _showDeleted = value;
                OnPropertyChanged("ShowDeleted");
                UpdateFilter();
            }
        }

        private void UpdateFilter()
        {
            if (_showDeleted) BroadcastsView.Filter = x => x is Broadcast;
            else BroadcastsView.Filter = x => { var broadcast = x as Broadcast; return broadcast != null && broadcast.Deleted == 0; };

            // SelectedBroadcast is a plain auto-property, so clearing it here raises no change
            // notification.
            if (!BroadcastsView.Contains(SelectedBroadcast)) SelectedBroadcast = null;
        }

        public BroadcastSelectorViewModel(List<IBroadcast> broadcasts, TimeSpan time_start, Broadcast selected = null):base(selected != null)
        {
            // The sorted copy is used, so the caller's list is never reordered by the view.
            Broadcasts = broadcasts.OrderBy(x => x.Name).ToList();
            TimeStart = time_start;

            SelectedBroadcast = selected;

            BroadcastsView = CollectionViewSource.GetDefaultView(Broadcasts);
            BroadcastsView.Filter = null;
            BroadcastsView.SortDescriptions.Add(new SortDescription("Name", ListSortDirection.Ascending));
            // ShowDeleted starts false, so a preselected broadcast whose Deleted is not 0 is
            // cleared here.
            this.UpdateFilter();

            WindowTitle = Resources.str_BroadcastSelectorTitle;
        }

        protected override void ResetSelectedItem()
        {
            // A new Broadcast(0) is used rather than null, so CanSelectClick still returns true
            // after a reset.
            SelectedBroadcast = new Broadcast(0);
        }

        protected override bool CanSelectClick()
        {
            return SelectedBroadcast != null;
        }
    }
}
