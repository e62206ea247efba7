/*
 * Pairs an API user id with a play block id, and its plain auto-properties raise no change
 * notifications.
 */
namespace MediaIntegration.BL.Models
{
    using CommonUtils.ModelProviders;

    public class ApiUserPlayBlock: BaseModel
    {
        public int ApiUserId { get; set; }

        public int PlayBlockId { get; set; }
    }
}
