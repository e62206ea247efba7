namespace Solrovan.ManCamSystem.Objects
{
    /// <summary>
    /// A module by name and the event address it is reached at.
    /// </summary>
    public interface IModuleAddress
    {
        int Id { get; set; }

        string ModuleName { get; set; }

        string Address { get; set; }

        ModuleAddressType AddressType { get; set; }
    }
}
