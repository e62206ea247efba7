/*
 * Holds the list of per-service entries saved for the services page and the plugin, and converts
 * it to and from a settings value container with VCSerializer.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;
using System;
using Solrovan;
using Solrovan.Serialization;
using Solrovan.Helpers;

namespace WpfHost.Extenders
{
    [DataContract()]
    public class D3ServicesSettings
    {
        /// <summary>
        /// One entry per service: Name matches a ServiceNames member, N is the row index in the
        /// settings list, and CheckState says whether the service is started.
        /// </summary>
        public class ServiceN
        {
            public string Name;
            public int N;
            public int Port;
            public string ConName;
            public string Host;
            public bool CheckState;
        }

        public D3ServicesSettings()
        {
            D3Parameter = new List<ServiceN>();
        }
        
        [DataMember()]
        public List<ServiceN> D3Parameter { get; set; }

       

        /// <summary>
        /// Returns an error message for a blank or whitespace value and null otherwise; val must
        /// not be null, since Trim is called on it.
        /// </summary>
        public static string IsValid(string val)
        {
            if (String.IsNullOrEmpty(val.Trim()))
                return "Value can not be empty!";
            return null;
        }
        
        public void Serialize(IValueContainer cont)
        {
             new VCSerializer().Serialize(this, cont);
        }

        /// <summary>
        /// A null container gives null, which callers treat as no saved settings.
        /// </summary>
        public static D3ServicesSettings Deserialize(IValueContainer cont)
        {
            if (cont == null)
                return null;
            return new VCSerializer().Deserialize<D3ServicesSettings>(cont);
        }

    }
}
