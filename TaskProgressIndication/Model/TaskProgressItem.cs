using Solrovan.Actions;

namespace TaskProgressIndication.Model
{
    /// <summary>
    /// Progress of one task in a batch: its title, a position between From and To, and the way to
    /// cancel it. It is the IProgressCallback the task reports to.
    /// </summary>
    public class TaskProgressItem : IProgressCallback
    {
        public string Status { get; set; }
        public string Title { get; set; }
        public string Text { get; set; }
        public double From { get; set; }
        public double To { get; set; }
        public double Position { get; set; }

        /// <summary>
        /// Share of the way from From to To, 0..1.
        /// </summary>
        public double Progress => To > From ? (Position - From) / (To - From) : 0;

        public ICancellable Cancellable { get; set; }
    }
}
