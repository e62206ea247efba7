/*
 * Declares the attributes that mark imports and exports for composition, the record kept per
 * export, and a sample singleton export.
 */
using System;

namespace Solrovan.Plugins
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Parameter, AllowMultiple = false)]
    public class Importing : System.Attribute
    {
        public Importing()
        {

        }
    }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class Exporting : System.Attribute
    {
        public Type ExportType { get; private set; }
        public bool Singleton { get; private set; }
        public Exporting(Type type_to_export, CreationPolicy policy)
        {
            ExportType = type_to_export;
            // Both the Singleton and Shared policies map to one cached instance; any other policy
            // creates a new instance per import.
            Singleton = policy == CreationPolicy.Singleton || policy == CreationPolicy.Shared;
        }
    }

    class ExportInfo
    {
        public Type ExportingType;
        public Type CreatingType;
        /// <summary>
        /// SingletonInstance stays null until the first import of a singleton export.
        /// </summary>
        public bool IsSingleton = false;
        // ReSharper disable MemberCanBePrivate.Global
        public Func<object> Factory;
        public object SingletonInstance;
        // ReSharper restore MemberCanBePrivate.Global
    }

    [Exporting(typeof(ISampleExportInterface), CreationPolicy.Singleton)]
    public class SampleSingletonExport : ISampleExportInterface
    {
        public SampleSingletonExport()
        {
            
        }
        public void Do()
        {//NOP
        }
    }
}
