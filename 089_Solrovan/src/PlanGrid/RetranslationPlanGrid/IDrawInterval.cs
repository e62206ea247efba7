using System.Drawing;

namespace Solrovan.PlanGrid.RetranslationPlanGrid
{
    /// <summary>
    /// Draws an interval of a grid line in its rectangle.
    /// </summary>
    public interface IDrawInterval
    {
        void Draw(Graphics g, Rectangle rect, Point view_location, Rectangle clip_rect, IntervalData interval, LineIntervalData line_interval);
    }
}
