namespace Solrovan
{
    /// <summary>
    /// Settings that check themselves: false with a message for the user when they are not valid.
    /// </summary>
    public interface IValidable
    {
        bool Validate(out string message);
    }
}
