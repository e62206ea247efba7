namespace Solrovan.ManCamSystem.Objects.Driver.Panasonic
{
    /// <summary>
    /// One engine of a Panasonic camera: its speed (kept here), position and mode on the camera.
    /// A position is sent as hexadecimal digits of the given format (three by default, as
    /// zoom, focus and iris take them).
    /// </summary>
    public interface IPanasonicCommand
    {
        int GetSpeed();

        void SetSpeed(int user_speed);

        int GetPosition(IHttpExplorer client);

        bool SetPosition(IHttpExplorer client, int position, string format = "X3");

        bool ChangeState(IHttpExplorer client, object state_type);

        string GetValue(IHttpExplorer client);
    }
}
