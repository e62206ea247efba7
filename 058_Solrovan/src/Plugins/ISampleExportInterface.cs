namespace Solrovan.Plugins
{
    public interface ISampleExportInterface
    {
        void Do();
    }
}
