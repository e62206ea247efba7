using System.Xml;

namespace Solrovan.PlanGrid.RetranslationPlanGrid
{
    /// <summary>
    /// What a plan line or interval stands for (e.g. an output, a source): its name for the user,
    /// its properties, and its form in plan XML (attributes of its "line" or "interval").
    /// </summary>
    public interface IMetaData
    {
        string UserName { get; set; }
        object GetPropertyValue(string property_name);
        void LoadFromXML(XmlElement src);
        void SaveToXML(XmlElement dst);
    }
}
