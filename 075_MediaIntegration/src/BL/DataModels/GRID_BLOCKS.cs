/*
 * Link row placing one play block into one GRID_CLOCKS row, holding both ids and their navigation
 * properties.
 */
namespace MediaIntegration.BL.DataModels
{
    public class GRID_BLOCKS
    {
        public int id { get; set; }
        public int clock_id { get; set; }
        public int play_block_id { get; set; }
        public byte[] stamp { get; set; }
        public virtual GRID_CLOCKS clock_ { get; set; }
        public virtual PLAY_BLOCKS play_block_ { get; set; }
    }
}
