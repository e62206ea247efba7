using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace NetHelpers.Unix
{
    /// <summary>
    /// TupleList represention <see cref="http://stackoverflow.com/questions/2020386/tuple-initializers"/>
    /// </summary>
    /// <typeparam name="T1"></typeparam>
    /// <typeparam name="T2"></typeparam>
    public class TupleList<T1, T2> : List<Tuple<T1, T2>>
    {
        /// <summary>
        /// Lets collection initializers take pairs, e.g. { 1, "a" }.
        /// </summary>
        public void Add(T1 item, T2 item2)
        {
            base.Add(new Tuple<T1, T2>(item, item2));
        }
    }
}
