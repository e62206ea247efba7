using Solrovan;

namespace D3API.Common
{
    /// <summary>
    /// Exception of the D3API helpers; its AssertAndLog forms are DigiException's.
    /// </summary>
    public class FentetorException : DigiException
    {
        public FentetorException(string message) : base(message)
        {
        }
    }
}
