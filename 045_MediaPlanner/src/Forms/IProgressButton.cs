using System;

namespace MediaPlanner.Forms
{
    /// <summary>
    /// One step of a ProgressControl: a media plan status that is either reached or not.
    /// </summary>
    public interface IProgressButton
    {
        string Text { get; set; }

        bool Enabled { get; set; }

        ProgressStatus Status { get; set; }

        event EventHandler Click;
    }
}
