using System.Runtime.Serialization;

namespace NJM
{
    using NJM.Model;

    /// <summary>
    /// Base for named items; Id is meant to be unique within its library.
    /// </summary>
    [DataContract(Namespace = "solrovan.ru/factorylib", Name = "INamedUnique")]
    public class NamedUnique : INamedUnique
    {
        public NamedUnique() { }
        public NamedUnique(string id, string name)
        {
            Id = id;
            Title = name;
        }

        /// <summary>
        /// A unique identifier of the object in the logical lib
        /// </summary>
        [DataMember]
        public string Id { get; set; }

        /// <summary>
        /// Title of the object
        /// </summary>
        [DataMember]
        public string Title { get; set; }
    }
}
