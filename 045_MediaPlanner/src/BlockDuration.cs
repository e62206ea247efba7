/*
 * Holds a block's occupied and free time, both starting at zero.
 */
namespace MediaPlanner
{
    public class BlockDuration
    {
        public int free;
        public int occupation;

        public BlockDuration()
        {
            free = 0;
            occupation = 0;
        }
    }
}
