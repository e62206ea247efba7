/*
 * Declares the session-bound WCF contract for the licence service. It covers listing roles,
 * fetching a licence file, and starting, extending and stopping a licence session.
 * SessionMode.Required makes WCF reject any binding that lacks session support.
 */
using System.ServiceModel;
using Solrovan.Licence.Base.Role.Model;
using Solrovan.Licence.Base.Session.Model;

namespace Solrovan.Licence.Base
{
    [ServiceContract(Namespace = "http://solrovan.ru", SessionMode = SessionMode.Required)]
    public interface ID2LicenceService
    {
        [OperationContract]
        LicenceRole[] GetLicenceRoles();
        [OperationContract]
        LicenceRoleInfo[] GetAvailableLicenceRoles(string user_id);
        [OperationContract]
        byte[] GetLicenceFile(string role_key_name, byte[] key, byte[] iv);
        [OperationContract]
        LicenceSession StartLicenceSession(string uid, LicenceRoleInfo licence_role_info, byte[] key, byte[] iv);
        /// <summary>
        /// Extend and stop take a caller-supplied time string in addition to the user and role.
        /// </summary>
        [OperationContract]
        LicenceSession ExtendLicenceSession(string time, string uid, LicenceRoleInfo licence_role_info, byte[] key, byte[] iv);
        [OperationContract]
        LicenceSession StopLicenceSession(string time, string uid, LicenceRoleInfo licence_role_info);
    }
}
