namespace Solrovan.Practices.Prism.Extender
{
    public class Constants
    {
        /// <summary>
        /// Used as the data contract namespace for SharpTreeNodeWithState.
        /// </summary>
        public const string DefaultNameSpace = "http://solrovan.example";
        public const string DisposeProp = "Dispose";
        public const string FinalizeProp = "Finalize";
    }
}
