using System;
using System.Collections.Generic;

namespace Solrovan
{
    /// <summary>
    /// Test method storage for TestExecutor
    /// </summary>
    public class TestClassContainer
    {
        /// <summary>
        /// Class name
        /// </summary>
        public readonly string Name;

        /// <summary>
        /// Class initialize method
        /// </summary>
        public Action ClassInitializeMethod;

        /// <summary>
        /// Class cleanup method
        /// </summary>
        public Action ClassCleanupMethod;

        /// <summary>
        /// Test methods
        /// </summary>
        public readonly Queue<TestMethodContainer> Methods = new Queue<TestMethodContainer>();

        /// <summary>
        /// Name is used only to label log lines; native tests pass an empty string. Methods is
        /// drained by the executor, so a container can run once.
        /// </summary>
        public TestClassContainer(string name)
        {
            Name = name;
        }
    }
}
