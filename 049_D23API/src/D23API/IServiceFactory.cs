/*
 * Creates an object for a requested type and returns it untyped.
 */
using System;

namespace D23API
{
    public interface IServiceFactory
    {
        object Construct(Type type);
    }
}
