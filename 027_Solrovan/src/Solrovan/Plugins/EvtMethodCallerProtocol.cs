/*
 * Data contracts that EvtMethodCaller serializes into event nodes. The method identity goes under
 * "callee", argument lists under "args", property changes under "property", and call results into
 * the root of the reply event. All of them share one contract namespace, so sender and receiver
 * must use the same one.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Solrovan.Plugins
{
    [DataContract(Namespace = "solrovan.ru/factorylib")]
    public class MethodIdentityProtocol
    {
        [DataMember]
        public string InstanceId { get; set; }
        [DataMember]
        public string MethodName { get; set; }
    }
    [DataContract(Namespace = "solrovan.ru/factorylib")]
    public class MethodArgsProtocol
    {
        [DataMember]
        public List<object> Args { get; set; }
    }
    [DataContract(Namespace = "solrovan.ru/factorylib")]
    public class MethodReturnProtocol
    {
        [DataMember]
        public string ErrorDescription { get; set; }
        [DataMember]
        public object MethodResult { get; set; }
    }
    [DataContract(Namespace = "solrovan.ru/factorylib")]
    public class PropertyIdentityProtocol
    {
        [DataMember]
        public string InstanceId { get; set; }
        [DataMember]
        public string PropertyName { get; set; }
        [DataMember]
        public object NewValue  { get; set; }
        [DataMember]
        public System.Collections.Specialized.NotifyCollectionChangedAction Action { get; set; }

    }
    [DataContract(Namespace = "solrovan.ru/factorylib")]
    public class CollectionIdentityProtocol
    {
        [DataMember]
        public string InstanceId { get; set; }
        [DataMember]
        public string PropertyName { get; set; }
    }

}
