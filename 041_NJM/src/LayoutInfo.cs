/*
 * Describes one layout entry: its id, title, air readiness, master flag, groups, type and stamp.
 * All of these are auto-properties serialized under the ILayoutInfo contract.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace NJM
{
    using NJM.Model;

    [DataContract(Namespace = "solrovan.ru/factorylib", Name = "ILayoutInfo")]
    public class LayoutInfo:ILayoutInfo
    {
        public LayoutInfo(){}

        /// <summary>
        /// The name argument is stored as Title. LayoutGroups starts empty only on this path; it is
        /// null after the parameterless constructor, or when it is absent from deserialized data.
        /// </summary>
        public LayoutInfo(String id, String name, Boolean ready, Boolean master)
        {
            Id = id;
            Title = name;
            ReadyForAir = ready;
            Master = master;

            LayoutGroups = new List<String>();
        }

        [DataMember]
        public string Id { get; set; }

        [DataMember]
        public string Title { get; set; }

        [DataMember]
        public Boolean ReadyForAir { get; set; }

        [DataMember]
        public IEnumerable<string> LayoutGroups { get; set; }

        [DataMember]
        public Byte[] TmStamp { get; set; }

        [DataMember]
        public Boolean Master { get; set; }

        [DataMember]
        public Int32 Type { get; set; }
    }
}
