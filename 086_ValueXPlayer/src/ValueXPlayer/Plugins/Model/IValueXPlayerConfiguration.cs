namespace ValueXPlayer.Plugins.Model
{
    /// <summary>
    /// параметры X-плеера, общие для конфигурации и окна её редактирования
    /// </summary>
    public interface IValueXPlayerConfiguration
    {
        string EventSender { get; set; }
        string EventSenderHost { get; set; }
        string ScheduleName { get; set; }
        int RequireElementCount { get; set; }
        string RecieverVariable { get; set; }
        string RecieverModule { get; set; }
        string RecieverHost { get; set; }
        ValueXPlayerState ValueXPlayerState { get; }
    }
}
