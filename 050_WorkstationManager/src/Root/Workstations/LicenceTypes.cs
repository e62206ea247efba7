namespace WorkstationManager.Root.Workstations
{
    /// <summary>
    /// Licence type of a workstation, as the LICENCE_TYPE column of WORKSTATION holds it.
    /// Personal and Concurrent are the types an operator can switch between; a System licence
    /// can't be switched or turned off.
    /// </summary>
    public enum LicenceTypes
    {
        Personal = 0,
        Concurrent = 1,
        System = 2
    }
}
