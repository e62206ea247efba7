namespace Solrovan.Practices.Prism.Extender
{
    public class Constants
    {
        /// <summary>
        /// Used as the data contract namespace for SharpTreeNodeWithState.
        /// </summary>
        public const string DefaultNameSpace = "http://solrovan.example";
        /// <summary>
        /// The name 076's filters use for DefaultNameSpace.
        /// </summary>
        public const string Namespace = DefaultNameSpace;
        public const string DisposeProp = "Dispose";
        public const string FinalizeProp = "Finalize";
    }
}
