/*
 * Caches reflection results keyed by Type or PropertyInfo: public instance properties, implemented
 * interfaces, type-level attributes and property attributes. Each entry is filled on first request
 * and reused after that. All cache access happens under a DbgLock on one shared object, and nested
 * calls such as TryGetProperties into ScanProperties take that same object again. The
 * GetAttributesIncludeInterfaces methods return attributes declared directly on a type or
 * property, and when it has none they search its interfaces, so metadata declared on an interface
 * reaches the classes that implement it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TORBEVIA.Core;

namespace NetHelpers
{
    public class MetadataCache
        // This class is intended to cache a lot metadata for each propety in class. 
        // The specvarient of this class usage is determination of property attributes
    {
        /// <summary>
        /// No code here removes entries, so these dictionaries grow with every distinct type and
        /// property seen.
        /// </summary>
        private readonly Dictionary<Type, PropertyInfo[]> _dicProperties = new Dictionary<Type, PropertyInfo[]>();
        private readonly Dictionary<Type, Type[]> _dicInterfaces = new Dictionary<Type, Type[]>();
        private readonly Dictionary<Type, Attribute[]> _dicTypeAttributes = new Dictionary<Type, Attribute[]>();
        private readonly Dictionary<PropertyInfo, Attribute[]> _dicAttributes = new Dictionary<PropertyInfo, Attribute[]>();
        private readonly object _sync = new object();

        /// <summary>
        /// The attributes are cached on first use, and the array returned is the cached instance,
        /// shared by all callers.
        /// </summary>
        public Attribute[] TryGetAttributes(Type t)
        {
            using (new DbgLock(_sync))
            {
                if (!_dicTypeAttributes.ContainsKey(t))
                {
                    ScanAttributesOfType(t);
                }
                return _dicTypeAttributes[t];
            }
        }

        public Type[] GetInterfaces(Type t)
        {
            using (new DbgLock(_sync, lockTimeOut: 30))
            {
                if (_dicInterfaces.TryGetValue(t, out var retVal))
                {
                    return retVal;
                }

                retVal = t.GetInterfaces();
                _dicInterfaces[t] = retVal;
                return retVal;
            }
        }

        //Retrieves all the properties of the specified type.  If this type has not been requested before then the properties are added to the dictionary.
        public PropertyInfo[] TryGetProperties(Type t)
        {
            using (new DbgLock(_sync))
            {
                // A null type returns null without touching the cache.
                if (t == null) return null;
                if (!_dicProperties.TryGetValue(t, out var result))
                {
                    result = t.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.GetProperty);
                    _dicProperties[t] = result;
                    // The new properties are scanned for attributes right away, so later
                    // TryGetAttributes(PropertyInfo) calls for them are answered from the cache.
                    ScanProperties(result);
                }
                return result;
            }
        }

        /// <summary>
        /// As an iterator, this takes the lock when enumeration starts and keeps it, across yields
        /// and recursive calls, until enumeration ends or the enumerator is disposed.
        /// </summary>
        public IEnumerable<T> GetAttributesIncludeInterfaces<T>(Type t_main, bool deepScan = false) where T : Attribute
        {
            using (new DbgLock(_sync))
            {
                var col = TryGetAttributes(t_main).Where(attr => attr is T).Cast<T>();
                var hasAttr = false;
                foreach (var attr in col)
                {
                    // if attribure is presented do not get attributes from interfaces
                    hasAttr = true;
                    yield return attr;
                }
                if (hasAttr)
                {
                    if (!deepScan)
                    {
                        yield break;
                    }
                }
                foreach (var t_itf in GetInterfaces(t_main))
                {
                    foreach (var attr in GetAttributesIncludeInterfaces<T>(t_itf, deepScan))
                    {
                        yield return attr;
                    }
                }
            }
        }

        public IEnumerable<T> TryGetAttributes<T> (Type t) where T : Attribute
        {
            // Filters the cached type attributes lazily down to those that are T.
            return TryGetAttributes(t).Where(c => c is T).Cast<T>();
        }

        public T TryGetAttribute<T> (Type t) where T : Attribute
        {
            return TryGetAttributes<T>(t).FirstOrDefault();
        }

        public Attribute[] TryGetAttributes (PropertyInfo pi)
        {
            using (new DbgLock(_sync))
            {
                if (!_dicAttributes.ContainsKey(pi))
                {
                    ScanProperties(new[] { pi });
                }
                return _dicAttributes[pi];
            }
        }

        public IEnumerable<T> GetAttributesIncludeInterfaces<T>(PropertyInfo p_info) where T : Attribute
        {
            using (new DbgLock(_sync, lockTimeOut: 20))
            {
                // Attributes on the property itself take precedence; only when it has none are the
                // interfaces of its ReflectedType searched.
                var col = TryGetAttributes(p_info).Where(attr => attr is T).Cast<T>();
                var hasValue = false;
                foreach (var attr in col)
                {
                    // if attribure is presented do not ico attributes from interfaces
                    hasValue = true;
                    yield return attr;
                }
                if (hasValue) yield break;
                foreach (var t_itf in GetInterfaces(p_info.ReflectedType))
                {
                    // hasValue turns true once an interface supplies attributes, so the next pass
                    // of the loop stops and later interfaces are not consulted.
                    if (hasValue)
                    {
                        yield break;
                    }
                    // The interface property is matched by name only, so one of the same name but
                    // another type still counts.
                    var interfaceProperty = TryGetProperties(t_itf).FirstOrDefault(c => c.Name == p_info.Name);
                    if (interfaceProperty == null) continue;
                    foreach (var attr in GetAttributesIncludeInterfaces<T>(interfaceProperty))
                    {
                        hasValue = true;
                        yield return attr;
                    }
                }
            }
        }

        public T GetAttributeIncludeInterfaces<T>(PropertyInfo c) where T : Attribute
        {
            return GetAttributesIncludeInterfaces<T>(c).FirstOrDefault();
        }

        public IEnumerable<T> TryGetAttributes<T> (PropertyInfo pi) where T : Attribute
        {
            return TryGetAttributes(pi).Where(c => c is T).Cast<T>();
        }

        public T TryGetAttribute<T> (PropertyInfo pi) where T : Attribute
        {
            return TryGetAttributes<T>(pi).FirstOrDefault();
        }

        //Scans the properties within a type for any custom attributes and adds them to the _dicAttributes.
        private void ScanProperties (IEnumerable<PropertyInfo> props)
        {
            using (new DbgLock(_sync))
            {
                foreach (var property in props)
                {
                    // Properties already in the cache are skipped, so each is scanned only once.
                    if (_dicAttributes.TryGetValue(property, out var attributes)) continue;
                    // parse all custom attributes
                    _dicAttributes[property] = property.GetAttributesIncludeInterfaces<Attribute>().ToArray();
                }
            }
        }

        private void ScanAttributesOfType (Type t)
        {
            using (new DbgLock(_sync))
            {
                if (_dicTypeAttributes.TryGetValue(t, out var attributes)) return;
                // parse all custom attributes
                _dicTypeAttributes[t] = t.GetCustomAttributes().ToArray();
            }
        }
    }
}
