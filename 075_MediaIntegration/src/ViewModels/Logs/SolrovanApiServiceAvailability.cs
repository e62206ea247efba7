/*
 * Availability of the Solrovan API service, shown as ?, OFF or ON; None is the default value 0.
 */
using System.ComponentModel;
using MediaIntegration.Utils;

namespace MediaIntegration.ViewModels.Logs
{
    
    [TypeConverter(typeof(EnumToDescriptionConverter))]
    public enum SolrovanApiServiceAvailability
    {
        [Description("?")]
        None,

        [Description("OFF")]
        Off,

        [Description("ON")]
        On,
    }
}
