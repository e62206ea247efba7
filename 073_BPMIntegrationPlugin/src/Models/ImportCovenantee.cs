/*
 * Holds a covenantee's string Id, name, responsible manager id and a list of LegalPerson entries,
 * each with a name and LastSync time.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using Newtonsoft.Json;

namespace BPMIntegrationPlugin.Models
{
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
