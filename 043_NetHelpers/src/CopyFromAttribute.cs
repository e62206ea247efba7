/*
 * Marks a property with the CopyFromMethods choice that CopyFromHelper.CopyFrom reads to assign,
 * clone or skip it; the default is Assign.
 */
using System;

namespace NetHelpers
{
    public class CopyFromAttribute : Attribute
    {
        private readonly CopyFromMethods _copyMethod;

        public CopyFromAttribute (CopyFromMethods copy_method = CopyFromMethods.Assign)
        {
            _copyMethod = copy_method;
        }

        public CopyFromMethods CopyMethod => _copyMethod;
    }
}
