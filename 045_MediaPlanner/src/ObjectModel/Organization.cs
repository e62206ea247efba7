/*
 * Organization entity with a name, its covenantee and an optional last sync time.
 */
using System;

namespace MediaPlanner.ObjectModel
{
    public class Organization : BusinessEntity
    {
        public Organization() { }

        public Organization(int id) : base(id) { }
        public string Name { get; set; }
        public Covenantee Covenantee { get; set; }

        public DateTime? LastSync { get; set; }

    }
}
