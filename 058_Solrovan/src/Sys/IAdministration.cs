namespace Solrovan.Sys
{
    /// <summary>
    /// Users, logon and rights of the host.
    /// </summary>
    public interface IAdministration
    {
        bool TurnedOn { get; }
        IUser CurrentUser { get; }
        bool WindowsAuthentication { get; }
        bool Logon(string user_name, string password);
        bool CheckPermission(RIGHTS operationCode, string resource_id, string resource_type);
        bool CheckDbPermission(RIGHTS operationCode, IMediaElem target_elem);
    }
}
