/*
 * Declares the grid view contract the planner edits through: block lookup by coordinates,
 * phonogram lookup by number, placement checks, duration totals, and per-spot setters for bonus,
 * placement and release state. Two delegates accompany it, one returning a bool before a spot
 * changes and one receiving an updated block.
 */
using System.Collections;
using System.Collections.Generic;
using MediaPlanner.ObjectModel;
using MediaPlanner.ObjectModel.GridCells;
using MediaPlanner.Forms;

namespace MediaPlanner
{
    public delegate bool BeforeSpotChanged();

    public delegate void GridBlockUpdate(GridBlock block);

    public interface IGridView
    {
        int CurrentVersion { get; }
        MediaGrid MediaGrid { get; }

        GridBlock GetBlock(int x, int y);
        Phonogram GetPhonogram(int number);
        bool CanAddSpot(GridBlock dest, ReferenceSet<Phonogram>.ReferenceItem newPhonogram);
        bool IsDayClosed(GridBlock block);
        bool IsBlockFail(GridBlock block);
        int GetPhonogramsDuration(IEnumerable<Phonogram> phonograms, bool checkForTariffication);
        void SetBonusState(GridBlock block, ReferenceSet<Phonogram>.ReferenceItem phRef, bool state);
        bool SetPlacement(GridBlock block, ReferenceSet<Phonogram>.ReferenceItem phRef, TrailerPlacementMethod placement);
        bool SetReleased(GridBlock block, ReferenceSet<Phonogram>.ReferenceItem phRef, bool? value);
    }
}
