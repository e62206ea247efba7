/*
 * Tracks the span of days a media plan covers in the grid and hands out its blocks day by day. The
 * constructor seeds the span from the grid's first and last dates for the plan. It also subscribes
 * to the view, so each added trailer can widen the span and each save writes the blocks in
 * modifiedBlocks through SaveBlock. GetBlocks keeps every day's block list it fetches until
 * Dispose releases them.
 */
using System;
using System.Collections.Generic;

using MediaPlanner.ObjectModel;
using Wintellect.PowerCollections;
using storm.controls.planningGrid;


namespace MediaPlanner
{
  public class DecrementTrailers : IDisposable
  {
    MediaGridView mediaGridView;
    DateTime? beginDate;
    DateTime? endDate;
    MediaGrid MediaGrid => mediaGridView.MediaGrid;

    LinkedList<GridBlockList> disposeList = new LinkedList<GridBlockList>();
    Set<GridBlock> modifiedBlocks = new Set<GridBlock>();

    public DecrementTrailers(MediaGridView view)
    {
      if (view == null) { throw new ArgumentNullException(); }
      mediaGridView = view;
      mediaGridView.TrailerAdded += new storm.controls.planningGrid.MediaBlockEventHandler(mediaGridView_TrailerAdded);
      mediaGridView.ChangesSaved += new EventHandler(mediaGridView_ChangesSaved);

      beginDate = mediaGridView.MediaGrid.GetFirstDate(mediaGridView.MediaPlan.Id);
      endDate = mediaGridView.MediaGrid.GetLastDate(mediaGridView.MediaPlan.Id);
    }

    void mediaGridView_ChangesSaved(object sender, EventArgs e)
    {
      foreach (var block in modifiedBlocks)
      {
        MediaGrid.SaveBlock(mediaGridView.MediaPlan.Id, block);
      }
    }

    void mediaGridView_TrailerAdded(object sender, MediaBlockEventArgs e)
    {
      var block = mediaGridView.GetBlock(e.Column, e.Row);
      if (block == null)
      {
        return;
      }

      // With no span yet, both ends become the block's day without its time.
      if(beginDate==null || endDate==null)
      {
        beginDate=endDate=block.Date.Date;
        return;
      }

      // Only the day parts are compared, so a later hour on the end day leaves the span as it is.
      if (beginDate.Value.Date > block.Date.Date)
      {
        beginDate = block.Date.Date;
      }
      if (endDate.Value.Date < block.Date.Date)
      {
        endDate = block.Date.Date;
      }
    }

    public IEnumerable<GridBlock> GetBlocks(DateTime fromDate, DateTime toDate)
    {
      foreach (DateTime date in MediaPlannerUtils.EachDay(fromDate,toDate))
      {
        GridBlockList blocks = MediaGrid[date];
        // The iterator is lazy: a day's list is fetched and kept only once enumeration reaches
        // that day.
        disposeList.AddLast(blocks);
        foreach (GridBlock block in blocks)
        {
          yield return block;
        }
      }
    }

    public void DecrementTrailerNumber(int number)
    {
      mediaGridView.RefreshAll();
    }

    public void Dispose()
    {
      foreach(IDisposable disposable in disposeList)
      {
        disposable.Dispose();
      }
    }
  }
}
