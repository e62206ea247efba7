using System;
using System.ServiceModel;
using System.Xml;
using Solrovan.Licence.Base.Role.Model;
using Solrovan.Licence.Base.Session.Model;

namespace Solrovan.Licence.Base
{
    public class D2LicenceClient : ClientBase<ID2LicenceService>, ID2LicenceService
    {
        private static TimeSpan ShortTimeout = new TimeSpan(0, 0, 3, 0);
        /// <summary>
        /// Both timeouts are three minutes. Only this one is applied, to opening, sending and
        /// receiving.
        /// </summary>
        private static TimeSpan LongTimeout = new TimeSpan(0, 0, 3, 0);

        /// <summary>
        /// The binding uses no security. It caps buffers at 200,000,000 bytes and reader quotas at
        /// 2,000,000,000, so large licence files fit in one message.
        /// </summary>
        public D2LicenceClient(string host, int port)
            : base(new NetTcpBinding(SecurityMode.None) { OpenTimeout = LongTimeout, SendTimeout = LongTimeout, ReceiveTimeout = LongTimeout, MaxBufferPoolSize = 200000000, MaxReceivedMessageSize = 200000000, MaxBufferSize = 200000000 , ReaderQuotas=new XmlDictionaryReaderQuotas(){MaxArrayLength=2000000000,MaxDepth=2000000000, MaxNameTableCharCount=2000000000, MaxBytesPerRead=2000000000, MaxStringContentLength=2000000000}},
            new EndpointAddress(string.Format("net.tcp://{0}:{1}/D3Services/LicenceService", host, port)))
        {

        }

        public LicenceRole[] GetLicenceRoles()
        {
            return base.Channel.GetLicenceRoles();
        }

        public LicenceRoleInfo[] GetAvailableLicenceRoles(string user_id)
        {
            return base.Channel.GetAvailableLicenceRoles(user_id);
        }

        /// <summary>
        /// The key and iv byte arrays go to the service exactly as given.
        /// </summary>
        public byte[] GetLicenceFile(string role_key_name, byte[] key, byte[] iv)
        {
            return base.Channel.GetLicenceFile(role_key_name, key, iv);
        }

        public LicenceSession StartLicenceSession(string user_id, LicenceRoleInfo licence_role_info, byte[] key, byte[] iv)
        {
            return base.Channel.StartLicenceSession(user_id, licence_role_info, key, iv);
        }

        /// <summary>
        /// The time string is passed through without parsing or checks.
        /// </summary>
        public LicenceSession ExtendLicenceSession(string time, string user_id, LicenceRoleInfo licence_role_info, byte[] key, byte[] iv)
        {
            return base.Channel.ExtendLicenceSession(time, user_id, licence_role_info, key, iv);
        }

        public LicenceSession StopLicenceSession(string time, string user_id, LicenceRoleInfo licence_role_info)
        {
            return base.Channel.StopLicenceSession(time, user_id, licence_role_info);
        }
    }
}
