using System;
using System.Collections.Generic;
using D3API.Models;
using D3APICommon;
using System.Net.Http;
using Newtonsoft.Json;
using Models = D3API.Models;

namespace BPMIntegrationPlugin.Models
{
    /// <summary>
    /// Inbound shape for a client company, carrying its legal entities and the responsible
    /// manager's numeric id.
    /// </summary>
    internal class ImportCovenantee
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public int ResponsibleManagerId { get; set; }
        public List<LegalPerson> LegalPersons { get; set; }
    }
    internal class LegalPerson
    {
        public string Name { get; set; }

        public DateTime LastSync { get; set; }
    }
}
