#region Using directives

using System;
using System.Xml.Serialization;
using D3API.Common;
using D3API.Generic;

#endregion

namespace Solrovan.Plugins
{
    /// <summary>
    /// SettingItem
    /// </summary>
    public class SettingItem : ISettingItem
    {
        /// <summary>
        /// Backing field for ValueServerAddress.
        /// </summary>
        string valueServerAddress;
        /// <summary>
        /// Value name
        /// </summary>
        public string ValueName { get; set; }
        ///<summary>
        /// Path to XML file
        /// </summary>
        public string FileName { get; set; }
        /// <summary>
        /// Codepage of text file {ANSI] or [UTF-8]
        /// </summary>
        public string Codepage { get; set; }
        /// <summary>
        /// Execute application path
        /// </summary>
        public string ExecuteApp { get; set; }
        /// <summary>
        /// Parameter of executed application
        /// </summary>
        public string Arguments { get; set; }
        /// <summary>
        /// Working Path of executed application
        /// </summary>
        public string WorkPath { get; set; }
        /// <summary>
        /// Wait option of running executing program
        /// 0: Do not wait, -1: Wait indefinitely, n>0: wait n seconds
        /// </summary>
        public int WaitOption { get; set; }
        /// <summary>
        /// host name and port number to get values (Module@Host:Port), NULL means the localhost
        /// </summary>
        public string ValueServerAddress
        {
            get { return valueServerAddress; }
            set
            {
                // The module id is parsed only when the address changes; a null or empty address
                // resets it to default.
                if (valueServerAddress == value) return;
                valueServerAddress = value;
                if (string.IsNullOrEmpty(valueServerAddress))
                    ValueServerAddressMID = default;
                else
                    ValueServerAddressMID = new SolrovanModuleId(valueServerAddress);
            }
        }
        /// <summary>
        /// Kept in step by the ValueServerAddress setter, so assign the address instead of this
        /// field.
        /// </summary>
        public SolrovanModuleId ValueServerAddressMID;
        /// <summary>
        /// This flag indicates this data was arrived from VID
        /// The temporary data with this flag will be ignored when applying the setting
        /// </summary>
        [XmlIgnore]
        public bool FromVid { get; set; }
        /// <summary>
        /// Make as a string
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Eight ';'-separated fields with paths and arguments quoted, read back by Parse; a
            // ';' inside any field shifts the later fields when parsed.
            return $"{ValueName};\"{FileName}\";{Codepage};\"{ExecuteApp}\";\"{Arguments}\";\"{WorkPath}\";{WaitOption};{ValueServerAddress}";
        }
        /// <summary>
        /// parse a string to make it SettingItem
        /// </summary>
        /// <param name="value"></param>
        public void Parse(string value)
        {
            if (string.IsNullOrEmpty(value))return;
            try
            {
                string[] cmd = value.Split(';');
                // Shorter strings are padded with nulls, so missing trailing fields become null or
                // 0.
                if (cmd.Length < 8) Array.Resize(ref cmd, 8);
                ValueName = string.IsNullOrEmpty(cmd[0])?null: cmd[0];
                FileName = string.IsNullOrEmpty(cmd[1])? null : cmd[1];
                FileName = FileName.Replace("\"", string.Empty);
                Codepage = string.IsNullOrEmpty(cmd[2])? null: cmd[2];
                ExecuteApp = string.IsNullOrEmpty(cmd[3])? null: cmd[3].Replace("\"", string.Empty);
                Arguments = string.IsNullOrEmpty(cmd[4])? null: cmd[4].Replace("\"", string.Empty);
                WorkPath = string.IsNullOrEmpty(cmd[5])? null: cmd[5].Replace("\"", string.Empty);
                // A non-numeric wait throws; the empty catch then keeps fields already assigned
                // and leaves the rest unchanged.
                WaitOption = string.IsNullOrEmpty(cmd[6])? 0:int.Parse(cmd[6]);
                ValueServerAddress = string.IsNullOrEmpty(cmd[7])? null: cmd[7];
            }
            catch
            {
            } 
        }
        /// <summary>
        /// Clone
        /// </summary>
        /// <returns></returns>
        public ISettingItem Clone()
        {
            // FromVid is not copied, so a clone always has it false; assigning ValueServerAddress
            // rebuilds the module id.
            return new SettingItem
            {
                ValueName = ValueName,
                FileName = FileName,
                Codepage = Codepage,
                ExecuteApp = ExecuteApp,
                Arguments = Arguments,
                WorkPath = WorkPath,
                WaitOption = WaitOption,
                ValueServerAddress = ValueServerAddress,
            };
        }
    }
}
