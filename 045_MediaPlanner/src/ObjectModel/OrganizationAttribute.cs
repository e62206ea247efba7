using System;
using System.Collections.Generic;

namespace MediaPlanner.ObjectModel
{
    /// <summary>
    /// A named value kept for an organization (a row of the organization attributes table).
    /// </summary>
    public class OrganizationAttribute : BusinessEntity
    {
        public OrganizationAttribute(int id)
            : base(id)
        {
        }

        public Organization Organization { get; set; }

        public string Name { get; set; }

        public string Value { get; set; }
    }
}
