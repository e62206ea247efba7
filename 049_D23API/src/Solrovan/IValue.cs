namespace Solrovan
{
    /// <summary>
    /// This interface defines a lowest-level thread-safe in-memory storage element 
    /// of value and its name
    /// </summary>
    public interface IValue
    {
        /// <summary>
        /// Gets name of value
        /// </summary>
        /// <returns>name of value</returns>
        string Name { get;}

        /// <summary>
        /// Gets value
        /// </summary>
        /// <returns>value</returns>
        object Value { get;}
    }
}
