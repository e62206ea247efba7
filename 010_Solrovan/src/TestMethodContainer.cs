using System;

namespace Solrovan
{
    /// <summary>
    /// Class containing info about test method
    /// </summary>
    public class TestMethodContainer
    {
        /// <summary>
        /// Method name
        /// </summary>
        public readonly string Name;

        /// <summary>
        /// Additional info. for exception
        /// </summary>
        public string Info;

        /// <summary>
        /// Indicates whether test method is run in the main (UI) thread
        /// </summary>
        public bool IsUseUIThread;

        /// <summary>
        /// Test method
        /// </summary>
        public Action TestMethod;

        /// <summary>
        /// Methods start on the main thread by default, so test classes added by reflection always
        /// run their test methods through the main thread context.
        /// </summary>
        public TestMethodContainer(string name, string info)
        {
            Name = name;
            Info = info;
            IsUseUIThread = true;
        }
    }
}
