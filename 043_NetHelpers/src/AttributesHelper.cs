/*
 * Looks up attributes of type T on a property or a type and, where needed, on the interfaces that
 * the reflected type implements. For properties, interface properties are matched by name only, so
 * any same-named interface property counts, whatever its type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace NetHelpers
{
    public static class AttributesHelper
    {
        /// <summary>
        /// Returns the property's own T if it has one. Otherwise it returns the first T found on a
        /// same-named property of any implemented interface, in the order GetInterfaces yields
        /// them, or null when none has it.
        /// </summary>
        public static T GetAttributeIncludeInterfaces<T>( PropertyInfo t ) where T : Attribute
        {

            var type = t.ReflectedType;
            var prop = t.GetCustomAttribute<T>();
            if( prop != null ) return prop;

            foreach( var ifaceProp in type.GetInterfaces().SelectMany( iFace => iFace.GetProperties().Where( c => c.Name == t.Name ), ( iFace, p ) => p ) )
            {
                prop = ifaceProp.GetCustomAttribute<T>();
                if( prop != null ) break;
            }

            return prop;
        }

        /// <summary>
        /// Collects T from the type itself. With deepScan false, the interfaces are searched only
        /// when the type has no T. With deepScan true, their attributes are always appended.
        /// Example: a class carrying one T and implementing an interface carrying another gives one
        /// result without deepScan and two with it.
        /// </summary>
        public static IEnumerable<T> GetAttributesIncludeInterfaces<T>(Type t,     bool deepScan = false ) where T : Attribute
        {
            var all = new List<T>();

            // try find annotation in the type itself
            all.AddRange( t.GetCustomAttributes<T>() );

            if ( !deepScan && all.Count > 0 ) return all; 

            // if not found, look at interfaces
            foreach( var iFace in t.GetInterfaces() )
            {
                all.AddRange( iFace.GetCustomAttributes<T>() );
            }

            return all;

        }

        /// <summary>
        /// Unlike the single-result version, this gathers every T from the property and from all
        /// same-named interface properties, keeping duplicates and never stopping early.
        /// </summary>
        public static IEnumerable<T> GetAttributesIncludeInterfaces<T>( this PropertyInfo prop_info ) where T : Attribute
        {

            var type = prop_info.ReflectedType;
            var all =prop_info.GetCustomAttributes<T>().ToList();

            foreach( var prop in type.GetInterfaces().SelectMany( iFace => iFace.GetProperties().Where( c => c.Name == prop_info.Name ), ( iFace, prop ) => prop ) )
            { 

                all.AddRange(prop.GetCustomAttributes<T>());
            }

            return all;
        }
    }
}
