using System;
using System.Collections.Generic;
using System.Linq;
using MediaPlanner.ObjectModel;
using MediaPlanner.Utilities;
using System.Windows.Forms;
using Wintellect.PowerCollections;

namespace MediaPlanner.Forms
{
    /// <summary>
    /// Applies one operation to the spots of several selected cells: each spot is listed,
    /// checked, and Apply runs the operation on the checked ones. A caller that handles
    /// OnApplyCommandToSpot applies it itself; otherwise the operation's grid command is applied
    /// to each spot in its block.
    /// </summary>
    public partial class MultiplySpotOperations : Form
    {
        private readonly OperationType operation;
        private readonly MediaGridView mediaGridView;
        private readonly List<Pair<ReferenceSet<Phonogram>.ReferenceItem, int[]>> spots;

        public event ApplyCommandToSpot OnApplyCommandToSpot;

        public MultiplySpotOperations(MediaPlanner.ObjectModel.OperationType operation, MediaGridView mediaGridView, List<Wintellect.PowerCollections.Pair<ReferenceSet<Phonogram>.ReferenceItem, int[]>> spots)
        {
            InitializeComponent();
            this.operation = operation;
            this.mediaGridView = mediaGridView;
            this.spots = spots;
            operationLabel.Text = operation.Name;
            foreach (var spot in spots)
            {
                // The pair's array is the block's column and row in the grid.
                var block = mediaGridView.GetBlock(spot.Second[0], spot.Second[1]);
                string when = block != null ? block.DateTime.ToString("g") : string.Empty;
                spotsListBox.Items.Add(string.Format("{0} {1}", when, spot.First.Value.Text), true);
            }
        }

        private void applyButton_Click(object sender, EventArgs e)
        {
            var checkedSpots = spotsListBox.CheckedIndices.Cast<int>().Select(i => spots[i]).ToList();
            mediaGridView.BeginBatchModifications();
            try
            {
                foreach (var spot in checkedSpots)
                {
                    if (OnApplyCommandToSpot != null)
                        OnApplyCommandToSpot(spot.First);
                    else if (operation.ShortCut.HasValue)
                        Apply(operation.ShortCut.Value, spot.First, spot.Second[0], spot.Second[1]);
                }
            }
            finally
            {
                mediaGridView.EndBatchModifications();
            }
            mediaGridView.RefreshAll();
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// The grid command on one spot, as the spot menu does it for a single cell.
        /// </summary>
        private void Apply(ShortCutType command, ReferenceSet<Phonogram>.ReferenceItem spot, int column, int row)
        {
            switch (command)
            {
                case ShortCutType.DeleteTrailer:
                    mediaGridView.RemoveTrailer(row, column, spot.Value, mediaGridView.MediaPlan.Version, true);
                    break;
                case ShortCutType.SpotReleaseOn:
                    mediaGridView.SetSpotReleased(row, column, spot, true);
                    break;
                case ShortCutType.SpotReleaseOff:
                    mediaGridView.SetSpotReleased(row, column, spot, false);
                    break;
                case ShortCutType.SpotReleaseReset:
                    mediaGridView.SetSpotReleased(row, column, spot, null);
                    break;
                case ShortCutType.SpotBonusOn:
                    mediaGridView.SetSpotBonusState(row, column, spot, true);
                    break;
                case ShortCutType.SpotBonusOff:
                    mediaGridView.SetSpotBonusState(row, column, spot, false);
                    break;
                case ShortCutType.SpotPositionClockBound:
                    mediaGridView.SetSpotPlacement(row, column, spot, TrailerPlacementMethod.ClockBound);
                    break;
                case ShortCutType.SpotPositionUnbound:
                    mediaGridView.SetSpotPlacement(row, column, spot, TrailerPlacementMethod.Unbound);
                    break;
                case ShortCutType.SpotPositionFirstInBlock:
                    mediaGridView.SetSpotPlacement(row, column, spot, TrailerPlacementMethod.FirstInBlock);
                    break;
                case ShortCutType.SpotPositionSecondInBlock:
                    mediaGridView.SetSpotPlacement(row, column, spot, TrailerPlacementMethod.SecondInBlock);
                    break;
                case ShortCutType.SpotPositionThirdInBlock:
                    mediaGridView.SetSpotPlacement(row, column, spot, TrailerPlacementMethod.ThirdInBlock);
                    break;
                case ShortCutType.SpotPositionLast:
                    mediaGridView.SetSpotPlacement(row, column, spot, TrailerPlacementMethod.LastInBlock);
                    break;
            }
        }
    }
}
