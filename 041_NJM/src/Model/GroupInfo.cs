/*
 * Serializable id and title pair satisfying INamedUnique, under the shared data contract
 * namespace.
 */
using System.Runtime.Serialization;

namespace NJM.Model
{
    [DataContract(Namespace = ConstName.DataContractNamespace)]
    public class GroupInfo : INamedUnique
    {
        [DataMember] public string Id { get; set; }
        [DataMember] public string Title { get; set; }
    }
}
