/*
 * Holds one workstation row as read from the database and supplies display text for it. Most
 * values are fixed at construction. LicenceType, IsActive and InstanceName stay settable so the
 * logic layer can copy changes it has written to the database. The two Text properties map these
 * values to localised resource strings.
 */
using System;
using WorkstationManager.Properties;

namespace WorkstationManager.Root.Workstations
{
    public class Workstation
    {
        public int Id { get; private set; }

        public string WorkstationId { get; private set; }

        public byte[] LicenceFile { get; private set; }

        public string StartupPath { get; private set; }

        public string ApplicationName { get; private set; }

        public LicenceTypes LicenceType { get; set; }

        public bool IsActive { get; set; }

        public string IsActiveText
        {
            get
            {
                if (!IsActive)
                {
                    return Resources.TurnedOff;
                }
                return Resources.TurnedOn;
            }
        }

        public string LicenceTypeText
        {
            get
            {
                // The value comes from an int cast, so any number outside the three named cases
                // falls through to Undefined.
                switch (LicenceType)
                {
                    case LicenceTypes.Personal:
                        return Resources.Personal;
                    case LicenceTypes.Concurrent:
                        return Resources.Concurrent;
                    case LicenceTypes.System:
                        return Resources.System;
                    default:
                        return Resources.Undefined;
                }
            }
        }

        /// <summary>
        /// License Name
        /// </summary>
        public string VirtualLicence { get; private set; }

        public string InstanceName { get; set; }

        public Workstation(int id, string workstation_id, byte[] licence_file, string startup_path, string application_name, bool is_active, LicenceTypes licence_type, string instance_name, string virtual_licence)
        {
            Id = id;
            WorkstationId = workstation_id;
            LicenceFile = licence_file;
            StartupPath = startup_path;
            ApplicationName = application_name;
            IsActive = is_active;
            LicenceType = licence_type;
            InstanceName = instance_name;
            // Keeps only the text after the first '|': 'abc|XYZ' gives 'XYZ', 'abc|' gives an
            // empty string, and a value without '|' is kept whole. The argument must not be null,
            // so the data layer passes an empty string for a NULL column.
            var division = virtual_licence.IndexOf('|');
            this.VirtualLicence = division < 0 ? virtual_licence : virtual_licence.Substring(division + 1, virtual_licence.Length - (division + 1));
        }
    }
}
