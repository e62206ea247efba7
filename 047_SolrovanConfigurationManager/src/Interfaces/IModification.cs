/*
 * Creation and optional modification timestamps; SetValuesHelper requires its type argument to
 * implement this.
 */
using System;


namespace Solrovan.ConfigurationManager.Interfaces
{
    public interface IModification
    {
        DateTime CreatedOn { get; }
        DateTime? ModifiedOn { get; }
    }
}
