namespace Solrovan.ManCamSystem.Objects.Driver
{
    /// <summary>
    /// Pan/tilt direction, stop or home position.
    /// </summary>
    public enum CameraMoveType
    {
        Up,
        Down,
        Left,
        Right,
        Stop,
        Home
    }
}
