/*
 * Link row assigning a play block id to an ApiUsers row; it maps to ApiUserPlayBlock.
 */
namespace MediaIntegration.BL.DataModels
{
    public class ApiUsers_PlayBlocks
    {
        public int id { get; set; }
        public int api_user_id { get; set; }
        public int play_block_id { get; set; }

        public virtual ApiUsers ApiUsers { get; set; }
    }
}
