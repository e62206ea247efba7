/*
 * Thin layer over WorkstationsDataLayer that fixes the active timeout at 120 seconds. After a
 * successful write, it copies the new state onto the in-memory Workstation, so callers see the
 * change without reloading.
 */
using System.Collections.Generic;

namespace WorkstationManager.Root.Workstations
{
    public class WorkstationsLogicLayer
    {
        private readonly WorkstationsDataLayer _dataLayer;

        public WorkstationsLogicLayer(WorkstationsDataLayer data_layer)
        {
            _dataLayer = data_layer;
        }

        public IEnumerable<Workstation> GetWorkstations(string connection_string)
        {
            return _dataLayer.GetWorkstations(connection_string, 120);
        }

        public bool TurnOffWorkstation(string connection_string, Workstation workstation)
        {
            // The object is updated only after the database write reports success, which keeps it
            // in step with the table.
            if (!_dataLayer.ResetTime(connection_string, workstation.Id))
            {
                return false;
            }

            workstation.IsActive = false;
            return true;
        }

        public bool DeleteWorkstation(string connection_string, Workstation workstation)
        {
            return _dataLayer.DeleteWorkstation(connection_string, workstation.Id);
        }

        public bool ChangeLicenceType(string connection_string, Workstation workstation, LicenceTypes licence_type)
        {
            if (!_dataLayer.SetLicenceType(connection_string, workstation.Id, (int)licence_type))
            {
                return false;
            }

            workstation.LicenceType = licence_type;
            return true;
        }
    }
}
