namespace Solrovan.DbImport
{
    /// <summary>
    /// Extender of the host's media database import ("DbImportPOP3Preprocessors",
    /// "DbImportFilePreprocessors"): gets each imported item with the name of its source before it
    /// is stored and returns the item to store (the same one or a changed copy).
    /// </summary>
    public interface IDbImportPreprocessor
    {
        DbImportItem Process(DbImportItem src, string source_name);
    }
}
