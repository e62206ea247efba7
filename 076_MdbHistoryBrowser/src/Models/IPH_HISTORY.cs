using MdbHistoryBrowser.Helpers;

namespace MdbHistoryBrowser.Models
{
    /// <summary>
    /// The columns of a history row that the filter menu offers as fields.
    /// </summary>
    public interface IPH_HISTORY
    {
        [DescriptionExtended("ModifyDate", 0)]
        System.DateTime ModifyDate { get; set; }

        [DescriptionExtended("OP_Code", 1)]
        byte OP_Code { get; set; }

        [DescriptionExtended("UserName", 2)]
        string UserName { get; set; }

        [DescriptionExtended("HostName", 3)]
        string HostName { get; set; }

        [DescriptionExtended("PH_ID", 4)]
        int PH_ID { get; set; }
    }
}
