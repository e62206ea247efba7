/*
 * Data types for a plan grid: line types that list axes, axis descriptions with a display color,
 * and intervals on an axis keyed by start time. An interval's length is not stored. It is computed
 * from its parent axis's sorted list as the gap to the next interval's start, or to the axis
 * Duration for the last one.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Solrovan.PlanGrid
{
    public class LineTypeData
    {
        public string Name;
        public string OutputUserName;
        public List<AxisData> AxisData;
    }
    public class AxisData
    {
        private string _AxisType;
        private string _Name;
        /// <summary>
        /// Gives a null type and name with a white background, so ToString shows "(none)".
        /// </summary>
        public AxisData() : this(null, null, Color.White)
        {
        }
        public AxisData(string axis_type, string name, Color backcolor)
        {
            this._AxisType = axis_type;
            this._Name = name;
            this.BackColor = backcolor;
        }
        public string AxisType
        {
            get { return _AxisType; }
            set { _AxisType = value; }
        }
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        public override string ToString()
        {
            if (Name != null) return Name;
            return "(none)";
        }
        public Color BackColor;
    }
    public class LineIntervalData
    {
        public Color BackColor;

        /// <summary>
        /// Same as the full constructor, with BackColor defaulting to white.
        /// </summary>
        public LineIntervalData(string axis_type, TimeSpan begin, string user_name, string comment, object tag) : this(axis_type, begin, user_name, comment, Color.White, tag)
        {
        }

        public LineIntervalData(string axis_type, TimeSpan begin, string user_name, string comment, Color backcolor, object tag)
        {
            this.AxisType = axis_type;
            this.Begin = begin;
            this.UserName = user_name;
            this.Comment = comment;
            this.BackColor = backcolor;
            this.Tag = tag;
        }

        /// <summary>
        /// Interval yields a real length only after this is set and the interval is stored in
        /// Parent.Intervals under its own Begin key.
        /// </summary>
        public PlanGridLineAxis Parent;
        public string AxisType;
        public TimeSpan Interval
        {
            get { return GetInterval(); }
        }
        /// <summary>
        /// Returns TimeSpan.MinValue when there is no parent, or when another object sits at this
        /// Begin key. Example: with intervals at 08:00 and 10:30, the first gets 2:30 and the
        /// second gets 23:59:59 − 10:30 = 13:29:59.
        /// </summary>
        TimeSpan GetInterval()
        {
            if (Parent == null) return TimeSpan.MinValue;
            lock (Parent.Intervals)
            {
                if (!Parent.Intervals.ContainsKey(this.Begin)) return TimeSpan.MinValue;
                if (Parent.Intervals[this.Begin] != this) return TimeSpan.MinValue;
                // SortedList enumerates keys in ascending order, so the first key above Begin is
                // the next interval.
                var next = Parent.Intervals.Where(i => i.Key > Begin).Select(i => i.Value).FirstOrDefault();
                if (next == null) return Parent.Duration - Begin;
                return next.Begin - this.Begin;
            }
        }
        public TimeSpan Begin;
        public string UserName;
        public string Comment;
        internal int ViewLocationX = -1;
        private object _Tag;
        public object Tag
        {
            get { return _Tag; }
            set { _Tag = value; }
        }
        /// <summary>
        /// Depends on the same Parent conditions as Interval.
        /// </summary>
        public TimeSpan GetEnd()
        {
            return Begin.Add(Interval);
        }
    }
}
namespace Solrovan.PlanGrid
{
    /// <summary>
    /// One axis of a grid line: its intervals by start time, in ascending order, and the length
    /// of the day it spans.
    /// </summary>
    public class PlanGridLineAxis
    {
        public SortedList<TimeSpan, LineIntervalData> Intervals = new SortedList<TimeSpan, LineIntervalData>();
        /// <summary>
        /// One second short of a full day, so by default the last interval ends at 23:59:59.
        /// </summary>
        public TimeSpan Duration = new TimeSpan(23, 59, 59);
    }
}
