namespace Solrovan.ManCamSystem.Objects
{
    /// <summary>
    /// Block type a caption rule asks for, with the values of the schedule's block types (AirSchedule.BlockType; BLOCK is a plain block); UNDEFINED asks for none.
    /// </summary>
    public enum BlockMediaType
    {
        UNDEFINED = 0,
        COMMERCIALS = 0x00000001,
        NEWS = 0x00000002,
        PROGRAM = 0x00000004,
        MUSIC = 0x00000010,
        BLOCK = 0x40000000
    }
}
