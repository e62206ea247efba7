using System;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace D3API.Common.WCF
{
    /// <summary>
    /// класс создания клиентской части для wcf
    /// </summary>
    public class ClientHost
    {
        /// <summary>
        /// Создание канала
        /// </summary>
        /// <typeparam name="TContract">тип интерфейса клиентской части</typeparam>
        /// <typeparam name="TBinding">тип связи</typeparam>
        /// <param name="uri">Адрес хоста</param>
        /// <param name="address">Адрес канала</param>
        /// <param name="instanceContext">Контекст (NULL == обычный канал, не NULL - дуплексный)</param>
        /// <param name="set_binding_method">Метод настройки канала</param>
        /// <returns>Клиентская часть</returns>
        public static TContract CreateChannel<TContract, TBinding>(string uri, string address, InstanceContext instanceContext, Action<TBinding> set_binding_method = null)
        {
            //  setup addr chanel
            if (!string.IsNullOrEmpty(address))
                uri = Path.Combine(uri, address).Replace("\\", "/");
            EndpointAddress addr = new EndpointAddress(uri);

            // create binding service
            TBinding _binding = (TBinding)Activator.CreateInstance(typeof(TBinding));
            // The binding is built with its parameterless constructor and can then be adjusted by
            // the callback before the factory uses it.
            if (set_binding_method != null)
                set_binding_method(_binding);

            //set client
            if (instanceContext == null)
                return new ChannelFactory<TContract>(_binding as Binding, addr).CreateChannel();
            // A non-null instance context selects a duplex channel, which lets the service call
            // back into it.
            return new DuplexChannelFactory<TContract>(instanceContext, _binding as Binding, addr).CreateChannel();
        }
    }
}
