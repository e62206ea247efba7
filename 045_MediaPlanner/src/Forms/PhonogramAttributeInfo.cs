using System;
using System.Collections.Generic;
using MediaPlanner.ObjectModel;

namespace MediaPlanner.Forms
{
    /// <summary>
    /// A row of the attributes grid in the options: an attribute with the user's flags for it,
    /// which the options store as UserAttributeSettings.
    /// </summary>
    public class PhonogramAttributeInfo
    {
        public PhonogramAttributeInfo(PhonogramAttribute attribute)
        {
            Id = attribute.Id;
            Name = attribute.Name;
        }

        public int Id { get; private set; }

        public string Name { get; private set; }

        public bool CheckConflicts { get; set; }

        public bool DisallowConflicts { get; set; }

        public bool AdvertisingGridShowing { get; set; }
    }
}
