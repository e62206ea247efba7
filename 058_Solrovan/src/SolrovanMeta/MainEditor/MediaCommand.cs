namespace Solrovan.SolrovanMeta.MainEditor
{
    /// <summary>
    /// Command bits of a schedule element (IMediaElem.Cmd) as the schedule editor names them.
    /// </summary>
    public static class MediaCommand
    {
        /// <summary>
        /// The element marks where a block's spots start (012 inserts spots before it). The bit's
        /// value is not known from the tree; it is the TypeCmd bit after PLCMD_SKIP.
        /// </summary>
        public const TypeCmd MarkerStart = (TypeCmd)0x00000004;
    }
}
