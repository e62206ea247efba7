/*
 * Lays out children in a grid of equal-width columns. It uses as many columns of at least
 * ItemMinWidth as fit the available width, fills them row by row, and makes each row as tall as
 * its tallest child. MeasureOverride computes cols, rows and ItemWidth and stores them in fields
 * that ArrangeOverride reads, so arrange relies on a measure pass before it.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace ImagePane.Plugin.Panel
{
    public class IconWrapPanel : System.Windows.Controls.Panel
    {
        private int cols;
        private int rows;
        private double ItemWidth;
        /// <summary>
        /// Defaults to 144; AffectsMeasure makes a change rerun measurement and so recompute the
        /// column count.
        /// </summary>
        public static readonly DependencyProperty ItemMinWidthProperty =
            DependencyProperty.Register("ItemMinWidth", typeof(double)
                                                      , typeof(IconWrapPanel), new FrameworkPropertyMetadata(144.0d, FrameworkPropertyMetadataOptions.AffectsMeasure));

        public double ItemMinWidth
        {
            get { return (double)GetValue(ItemMinWidthProperty); }
            set { SetValue(ItemMinWidthProperty, value); }
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            if (Children.Count == 0) return new Size();
            var childAvailableSize = availableSize.Width;
            // Widths below 1 are rejected before they are used as a divisor.
            if (ItemMinWidth < 1) return new Size();

            int totalCount = Children.Count;
            cols = totalCount;
            rows = 1;

            var sizeToMesure = new Size(double.PositiveInfinity, double.PositiveInfinity);
            // With unbounded width, all children go in one row and are measured with no width
            // limit.
            if (!double.IsInfinity(childAvailableSize))
            {
                // For example, width 500 and ItemMinWidth 144 give 3 columns, each 166.67 wide; 7
                // children then need 2 full rows plus 1 partial row, so 3 rows.
                cols = Math.Max(1, (int)(childAvailableSize / ItemMinWidth));
                rows = totalCount / cols + (Children.Count % cols > 0 ? 1 : 0);
                ItemWidth = childAvailableSize / cols;
                sizeToMesure = new Size(ItemWidth, double.PositiveInfinity);
            }

            double maxItemsWidthInRow = 0;
            double maxItemsHeightInCol = 0;
            for (int row = 0, index = 0; row < rows && index < totalCount; row++)
            {
                double maxHeightInRow = 0;
                maxItemsWidthInRow = 0;
                for (int c = 0; c < cols && index < totalCount; c++, index++)
                {
                    var child = Children[index];
                    child.Measure(sizeToMesure);
                    maxItemsWidthInRow = maxItemsWidthInRow + child.DesiredSize.Width;
                    maxHeightInRow = Math.Max(maxHeightInRow, child.DesiredSize.Height);
                }

                maxItemsHeightInCol = maxItemsHeightInCol + maxHeightInRow;
            }

            // With unbounded width, the panel reports the summed widths of the single row and
            // splits that total evenly, so ArrangeOverride gives each child the average width.
            if (double.IsInfinity(childAvailableSize))
            {
                childAvailableSize = maxItemsWidthInRow;
                ItemWidth = childAvailableSize / totalCount;
            }

            return new Size(childAvailableSize, maxItemsHeightInCol);
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            double currentheight = 0; 
            var totalCount = Children.Count;

            for (int row = 0, index = 0; row < rows && index < totalCount; row++)
            {
                double maxHeightInRow = 0;
                double currentWidth = 0;
                for (int c = 0; c < cols && index < totalCount; c++, index++)
                {
                    var child = Children[index];

                    // Every child gets the same width from the measure pass, whatever its own
                    // desired width; its height is its desired height.
                    double childWidth = ItemWidth;
                    double childHeight = child.DesiredSize.Height;
                    child.Arrange(new Rect(new Point(currentWidth, currentheight), new Size(childWidth, childHeight)));
                    currentWidth = currentWidth + childWidth;
                    maxHeightInRow = Math.Max(maxHeightInRow, childHeight);
                }

                currentheight = currentheight + maxHeightInRow;
            }

            return finalSize;
        }
    }
}
