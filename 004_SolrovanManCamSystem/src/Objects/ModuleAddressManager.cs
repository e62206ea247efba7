/*
 * Keeps a list of module addresses in memory and saves it to or loads it from an IValueContainer
 * as flat keys: a count plus Module_i\Id, \ModuleName, \Address and \ModuleAddressType for each
 * zero-based i. Load replaces the whole list, so loaded entries keep their stored Ids instead of
 * getting new ones.
 */
using System;
using System.Collections.Generic;

namespace Solrovan.ManCamSystem.Objects
{
    public class ModuleAddressManager
    {
        private List<IModuleAddress> ModuleAddressList = new List<IModuleAddress>();

        public ModuleAddressManager()
        {
        }

        /// <summary>
        /// Returns the live list, not a copy.
        /// </summary>
        public List<IModuleAddress> ModuleList {
            get {return ModuleAddressList;}
        }
        /// <summary>
        /// Only this overload skips a name that already exists. The new Id is the current count
        /// plus one, e.g. the third module gets 3, and the address starts equal to the name.
        /// </summary>
        public void AddModule(String module, ModuleAddressType addType = ModuleAddressType.SolrovanEvt)
        {
            if(ModuleAddressList.Exists(addr=>addr.ModuleName == module))
                return;
            ModuleAddressList.Add(new ModuleAddress(ModuleAddressList.Count + 1, module, module, addType));
        }

        /// <summary>
        /// Adds as given, with no name or Id check.
        /// </summary>
        public void AddModule(IModuleAddress module)
        {
            ModuleAddressList.Add(module);
        }

        public void RemoveModule(int id)
        {
            ModuleAddressList.RemoveAll(addr=>addr.Id == id);
        }

        public void RemoveAll()
        {
            ModuleAddressList.Clear();
        }

        public IModuleAddress GetModuleByName(String moduleName)
        {
            return ModuleAddressList.Find(addr=>addr.ModuleName == moduleName);
        }

        /// <summary>
        /// Expects the id to exist: with no match Find returns null and the assignment throws
        /// NullReferenceException.
        /// </summary>
        public void UpdateModuleAddress(int id, String address)
        {
            ModuleAddressList.Find(addr=>addr.Id == id).Address = address;
        }

        #region Serial

        public void Load(IValueContainer rootNode)
        {
            RemoveAll();
            int countOfModule = Convert.ToInt32(rootNode.GetValue("CountOfModuleAddress"));
            
            for(int i = 0; i < countOfModule; i++)
            {
                string prefix = string.Format("Module_{0}", i);
                IModuleAddress module = new ModuleAddress();

                module.Id = Convert.ToInt32(rootNode.GetValue(String.Format("{0}\\Id", prefix)));
                module.ModuleName = rootNode.GetValue(string.Format("{0}\\ModuleName", prefix)).ToString();
                module.Address = rootNode.GetValue(string.Format("{0}\\Address", prefix)).ToString();
                module.AddressType = (ModuleAddressType)Convert.ToInt32(rootNode.GetValue(string.Format("{0}\\ModuleAddressType", prefix)));

                AddModule(module);
            }
        }    

        public void Save(IValueContainer rootNode)
        {
            // The count is written first so Load knows how many Module_i groups to read; the enum
            // is stored as its integer value.
            rootNode.SetValue("CountOfModuleAddress", ModuleAddressList.Count);

            for(int i = 0; i < ModuleAddressList.Count; i ++)
            {
                IModuleAddress module = ModuleAddressList[i];
                string prefix = string.Format("Module_{0}", i);

                rootNode.SetValue(string.Format("{0}\\Id", prefix), module.Id);
                rootNode.SetValue(string.Format("{0}\\ModuleName", prefix), module.ModuleName);
                rootNode.SetValue(string.Format("{0}\\Address", prefix), module.Address);
                rootNode.SetValue(string.Format("{0}\\ModuleAddressType", prefix), Convert.ToInt32(module.AddressType));
            }
        }

        #endregion
    }    
}
