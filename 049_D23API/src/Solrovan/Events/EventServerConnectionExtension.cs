namespace Solrovan.Events
{
    /// <summary>
    /// Shorter Subscribe forms: the arguments left out match any receiver or sender.
    /// </summary>
    public static class EventServerConnectionExtension
    {
        public static void Subscribe(this IEventServerConnection connection, string type)
        {
            connection.Subscribe(type, null, null);
        }

        public static void Subscribe(this IEventServerConnection connection, string type, string receiver)
        {
            connection.Subscribe(type, receiver, null);
        }
    }
}
