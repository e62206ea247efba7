/*
 * A named parameter whose value is read and written as an int, a string or bytes.
 */
namespace Solrovan.ConfigurationManager.Interfaces
{
    public interface IComponentParameter : IModification
    {
        string Name { get; }
        int? ValAsInt { get; set; }
        string ValAsString { get; set; }

        byte[] ValAsByte { get; set; }
    }
}
