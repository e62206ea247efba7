/*
 * Event data carrying one rectangle; BaseGrid receives it with the pane's Invalidated event but
 * repaints the whole control.
 */
using System;
using System.Drawing;

namespace storm.controls.planningGrid
{
    internal class AreaEventArgs : EventArgs
    {
        public readonly Rectangle Rectangle;
        public AreaEventArgs(Rectangle rectangle) : base()
        {
            Rectangle = rectangle;
        }
    }
}
