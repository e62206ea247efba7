/*
 * Plain data holder for a module's id, name, address and address type, read and written through
 * IModuleAddress by ModuleAddressManager.
 */
using System;

namespace Solrovan.ManCamSystem.Objects
{
    public class ModuleAddress : IModuleAddress
    {
        private int id;
        private string moduleName;
        private string address;
        private ModuleAddressType addressType;

        /// <summary>
        /// Only this constructor sets empty strings; the two-argument one leaves Address null and
        /// AddressType at the enum's default value.
        /// </summary>
        public ModuleAddress()
        {
            id = 0;
            moduleName = String.Empty;
            address = String.Empty;
        }

        public ModuleAddress(int id, String moduleName)
        {
            Id = id;
            ModuleName = moduleName;
        }

        public ModuleAddress(int id, String moduleName, String address, ModuleAddressType addrType)
        {
            Id = id;
            ModuleName = moduleName;
            Address = address;
            addressType = addrType;
        }

        public int Id {
            get{return id;}
            set{id = value;}
        }

        public string ModuleName {
            get { return moduleName; }
            set { moduleName = value; }
        }

        public string Address {
            get { return address; }
            set { address = value; }
        }

        public ModuleAddressType AddressType {
            get{return addressType;}
            set{addressType = value;}
        }
    }
}
