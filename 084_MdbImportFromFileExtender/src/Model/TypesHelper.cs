/*
 * Reflection and enum helpers for the import. They decide which property types count as simple,
 * and list a type's public instance properties of those types as selectable properties. They also
 * turn enum values into display text, from localized resources for media types or from Description
 * attributes otherwise.
 */
using Solrovan;
using MdbImportFromFileExtender.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace MdbImportFromFileExtender.Model
{
    public static class TypesHelper
    {
        /// <summary>
        /// Matching is by exact type, so types such as long, bool or nullable int do not count as
        /// simple.
        /// </summary>
        private static readonly HashSet<Type> SimpleTypes = new HashSet<Type>() { typeof(string), typeof(int), typeof(uint), typeof(double), typeof(DateTime), typeof(float), typeof(decimal) };
        public static string GetPropertyDisplayName(PropertyInfo info)
        {
            return null;
        }
        /// <summary>
        /// A null object counts as simple.
        /// </summary>
        public static bool IsSimpleType(this object obj)
        {
            if (obj == null)
                return true;
            return SimpleTypes.Contains(obj.GetType());
        }
        /// <summary>
        /// A null type returns true here as well.
        /// </summary>
        public static bool IsAttributeCollectionType(this Type type)
        {
            if (type == null)
                return true;
            return typeof(List<AttributeValue>).IsAssignableFrom(type);            
        }
        public static bool IsSimpleType(this Type type)
        {
            if (type == null)
                return true;
            return SimpleTypes.Contains(type);
        }
        public static List<MediaElemProperty> GetAvailibleProperties(Type type)
        {
            // Attribute-list properties are not in SimpleTypes, so they are never offered by this
            // method.
            PropertyInfo[] availibleForSetPropies = type.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.SetProperty).Where(c => IsSimpleType(c.PropertyType)).ToArray();
            List<MediaElemProperty> listRes = new List<MediaElemProperty>();
            foreach (var item in availibleForSetPropies)
            {
                listRes.Add(new MediaElemProperty() { PropertyName = item.Name });
            }
            return listRes;
        }

        #region Multilangual attributes types
        /// <summary>
        /// With resources, any enum other than MediaType gives null. Without them, the result is
        /// the Description text if present, else the member name.
        /// </summary>
        public static string GetDescription(this Enum enm, bool useResources)
        {
            if (useResources)
            {
                if (enm is MediaType)
                    return GetLocalizedType((MediaType)enm);
                return null;
            }
            DescriptionAttribute attr = enm.GetType().GetField(enm.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false).SingleOrDefault() as DescriptionAttribute;
            if (attr != null && !string.IsNullOrEmpty(attr.Description))
                return attr.Description;
            return enm.ToString();

        }
        public static string GetLocalizedType(this MediaType type)
        {
            switch (type)
            {
                case MediaType.MCommercial:
                    return Resources.MT_COMMERCIALS;
                case MediaType.MJingle:
                    return Resources.MT_JINGLES;
                case MediaType.MMusic:
                    return Resources.MT_MUSIC;
                case MediaType.MNews:
                    return Resources.MT_NEWS;
                case MediaType.MProgram:
                    return Resources.MT_PROGRAM;
                // MUndefined and any other unlisted type map to an empty string.
                default:
                    return string.Empty;
            }
        }
        #endregion Multilangual attributes types
    }
}
