using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;

namespace D3API.Common.WCF
{
    /// <summary>
    /// Класс хранит все имеющиеся хосты
    /// </summary>
    public class HostsManager
    {
        /// <summary>
        /// Registry of hosts keyed by the base uri string; several endpoints can share one host.
        /// Every access locks on this dictionary.
        /// </summary>
        static Dictionary<string, ServiceHost> _AllHosts = new Dictionary<string, ServiceHost>();

        /// <summary>
        /// Отключение и очистка всех имеющихся хостов
        /// </summary>
        public static void ClearAll()
        {
            // Hosts are closed before the entries are dropped, so none is left open without being
            // tracked.
            CloseAll();
            lock (_AllHosts)
            {
                _AllHosts.Clear();
            }
        }

        /// <summary>
        /// Отключение всех имеющихся хостов
        /// </summary>
        public static void CloseAll()
        {
            lock (_AllHosts)
            {
                foreach (var host in _AllHosts.Values)
                {
                    // A failing Close is ignored so that the remaining hosts still get closed.
                    try { host.Close(); }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Открытие всех хостов
        /// </summary>
        public static void OpenAll()
        {
            lock (_AllHosts)
            {
                foreach (var uri in new List<string>(_AllHosts.Keys))
                {
                    var host = _AllHosts[uri];
                    // Hosts that are opening or opened are skipped, so calling this twice does not
                    // throw; a closed or faulted host cannot open again, so it is replaced by a new
                    // one with the same service, addresses, behaviors and endpoints, which is opened.
                    if (host.State == CommunicationState.Closing || host.State == CommunicationState.Closed || host.State == CommunicationState.Faulted)
                    {
                        host.Abort();
                        var reopened = new ServiceHost(host.Description.ServiceType, new List<Uri>(host.BaseAddresses).ToArray());
                        reopened.CloseTimeout = host.CloseTimeout;
                        reopened.Description.Behaviors.Clear();
                        foreach (var behavior in host.Description.Behaviors)
                            reopened.Description.Behaviors.Add(behavior);
                        foreach (var endpoint in host.Description.Endpoints)
                            reopened.AddServiceEndpoint(endpoint);
                        _AllHosts[uri] = host = reopened;
                    }
                    if (host.State != CommunicationState.Opening && host.State != CommunicationState.Opened)
                        host.Open();
                }
            }
        }

        /// <summary>
        /// Метод добавляет эндпоинт в Сервис и возвращает ссылку
        /// </summary>
        /// <typeparam name="TBinding">тип связи</typeparam>
        /// <param name="uri">адрес хоста</param>
        /// <param name="address">адрес окончейнта</param>
        /// <param name="serviceType">тип обслуживающий класс</param>
        /// <param name="implementationContract">тип контракта</param>
        /// <param name="HttpGetEnabled">отслеживать или нет тип запроса</param>
        /// <param name="get_mex_binding">Адрес обмена метаданными</param>
        /// <param name="set_binding_method">метод настройки связи</param>
        /// <param name="set_endpoint_method">метод настроки эндпоинта</param>
        /// <param name="dns">DNS хоста</param>
        /// <param name="MaxConcurrentSessions">Максимальное количество одновременных сессий</param>
        public static ServiceHost AppendEndPoint<TBinding>(string uri,
                                                                string address,
                                                                Type serviceType,
                                                                Type implementationContract,
                                                                bool HttpGetEnabled = true,
                                                                Func<Binding> get_mex_binding = null,
                                                                Action<TBinding> set_binding_method = null,
                                                                Action<ServiceEndpoint> set_endpoint_method = null,
                                                                string dns = "localhost",
                                                                int MaxConcurrentSessions = 800)
        {
            // With an empty uri, nothing is registered and null is returned.
            if (string.IsNullOrEmpty(uri))
                return null;

            // initialize
            Uri uri_base = new Uri(uri);
            ServiceHost service_host;
            bool is_new = true;
            lock (_AllHosts)
            {
                // The first call for a uri creates the host with a 5 second close timeout; later
                // calls only add endpoints to that host, and serviceType is ignored.
                if (!_AllHosts.ContainsKey(uri))
                {
                    service_host = new ServiceHost(serviceType, new Uri[] { uri_base });
                    service_host.CloseTimeout = new TimeSpan(0, 0, 5);
                    _AllHosts.Add(uri, service_host);
                }
                else
                {
                    service_host = _AllHosts[uri];
                    is_new = false;
                }
            }

            // setup binding
            TBinding _binding = (TBinding)Activator.CreateInstance(typeof(TBinding));
            if (set_binding_method != null)
                set_binding_method(_binding);

            // setup endpoint
            ServiceEndpoint service_endpoint = service_host.AddServiceEndpoint(implementationContract, _binding as Binding, address);
            // Replaces the address with one that carries a DNS identity, "localhost" by default.
            if (!string.IsNullOrEmpty(dns))
                service_endpoint.Address = new EndpointAddress(service_endpoint.Address.Uri, EndpointIdentity.CreateDnsIdentity(dns));
            if (set_endpoint_method != null)
                set_endpoint_method(service_endpoint);

            // setup MEX endpoint (for auto generate proxy service)
            if (get_mex_binding != null)
            {
                Binding mex_binding = get_mex_binding();
                if (mex_binding != null)
                {
                    // The metadata behavior is added only on the first call, since adding a second
                    // one to the same host throws.
                    if (is_new)
                        service_host.Description.Behaviors.Add(new ServiceMetadataBehavior());
                    // The metadata endpoint sits under the service address, for example "svc"
                    // becomes "svc/mex".
                    var mex_end_point = service_host.AddServiceEndpoint("IMetadataExchange", mex_binding, Path.Combine(address, "mex").Replace("\\", "/"));
                    mex_end_point.Name = "EndPointMex";
                }
            }

            // set parameters
            if (is_new)
            {
                getBehavior<ServiceMetadataBehavior>(service_host).HttpGetEnabled = HttpGetEnabled;
                getBehavior<ServiceThrottlingBehavior>(service_host).MaxConcurrentSessions = MaxConcurrentSessions;
            }
            return service_host;
        }

        /// <summary>
        /// Returns the behavior of type T, first creating and adding one when the host has none.
        /// </summary>
        private static T getBehavior<T>(ServiceHost host)
        {
            T behavior = host.Description.Behaviors.Find<T>();
            if (behavior == null)
            {
                behavior = Activator.CreateInstance<T>();
                host.Description.Behaviors.Add(behavior as IServiceBehavior);
            }
            return behavior;
        }
    }
}
