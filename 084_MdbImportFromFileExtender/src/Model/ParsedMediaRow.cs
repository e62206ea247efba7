/*
 * Holds one parsed row of cell strings and maps it onto a media record. GetMediaElem finds the
 * record by database id, or else by ID number, version and type through AttribDb, and creates one
 * when that is allowed. SetValuesFrom then writes the mapped cells into the record. Both methods
 * take the same map from field name to cell index, where a missing key means the field is not
 * mapped.
 */
using Solrovan;
using Solrovan.Sys;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Reflection;
using System.Diagnostics;

namespace MdbImportFromFileExtender.Model
{
    public class ParsedMediaRow
    {
        public string[] ValuesOfRow { get; private set; }
        public ParsedMediaRow(string[] values)
        {
            this.ValuesOfRow = values;
        }

        /// <summary>
        /// Returns null when nothing is found and creation is off. IsNewElement is only ever set to
        /// true here, so a caller reusing one flag must reset it for each row.
        /// </summary>
        public IMediaElem GetMediaElem(Dictionary<string,int> attrMap, bool createNewIfNeed, MediaType _defaultMediaType, AttribDb attribDb, ref bool IsNewElement, ref StringBuilder sbReport)
        {
            IMediaElem elem = null;
            // -1 marks an unmapped field, because a failed TryGetValue writes 0, which is a valid
            // cell index.
            int nDbId = -1, nIdNumber = -1, nVersion = -1, nType = -1;
            if (!attrMap.TryGetValue("DbId", out nDbId))
                nDbId = -1;
            if (!attrMap.TryGetValue("IdNumber", out nIdNumber))
                nIdNumber = -1;
            if (!attrMap.TryGetValue("Version", out nVersion))
                nVersion = -1;
            if (!attrMap.TryGetValue("Type", out nType))
                nType = -1;

            uint dbId = 0;
            // A database-id cell that is not a valid uint, such as "-5" or "abc", falls through to
            // the ID-number lookup instead of failing.
            if (nDbId != -1 && uint.TryParse(ValuesOfRow[nDbId], out dbId))
            {
                elem = MdbEngine.MdbGetById(dbId);  
            }
            else
            {
                string strIdNumber = nIdNumber != -1 ? ValuesOfRow[nIdNumber] : null;
                uint? dbVersion = null;
                uint tryDbVersion = 0;
                // An unparsable version stays null, so the lookup matches any version.
                if (nVersion != -1 && uint.TryParse(ValuesOfRow[nVersion], out tryDbVersion))
                    dbVersion = tryDbVersion;
                MediaType eType = _defaultMediaType;
                if (nType != -1)
                {
					// Enum.Parse accepts either a member name or a number, and matching is
					// case-sensitive.
					object objType = Enum.Parse(typeof(MediaType), ValuesOfRow[nType]);
					if (objType != null)
                        eType = (MediaType)objType;
                }
                // Without an ID number no lookup runs and elem stays null.
                if (!string.IsNullOrEmpty(strIdNumber))
                {
                    // When nothing matches, FindElementByIdNumber returns 0, and that 0 is what
                    // MdbGetById receives.
                    elem = MdbEngine.MdbGetById(attribDb.FindElementByIdNumber(strIdNumber, dbVersion, eType));
                }
            }
            if (elem == null && createNewIfNeed)
            {
                elem = MdbEngine.CreateNewMediaElem();
                // A new record always gets the default type, not the row's Type cell.
                elem.Type = _defaultMediaType;
                IsNewElement = true;
            }
            return elem;
        }

        /// <summary>
        /// Writes mapped cells onto the record's public properties, then onto user attributes whose
        /// type matches the default type or is undefined. Throws if the record is null or a mapped
        /// cell can't be set.
        /// </summary>
        public void SetValuesFrom(IMediaElem elem, Dictionary<string, int> attrMap, MediaType defaultMediaType, AttribDb attribDb)
        {
            if (elem != null)
            {
                // Only IMediaElem's own public properties whose names are keys in the map are
                // considered.
                PropertyInfo[] availibleForSetPropies = typeof(IMediaElem).GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.SetProperty).Where(c => attrMap.Any(map => map.Key == c.Name)).ToArray();
                try
                {
                    foreach (var prop in availibleForSetPropies)
                    {
                        int index = -1;
                        if (attrMap.TryGetValue(prop.Name, out index) && index != -1)
                        {
                            string str = ValuesOfRow[index];
                            // Attribute-list properties get a one-item list holding the cell text.
                            // Other properties are converted with Convert.ChangeType, so "42"
                            // becomes 42 for an int property, while "abc" throws FormatException,
                            // which is traced and rethrown.
                            if (typeof(List<AttributeValue>).IsAssignableFrom(prop.PropertyType))
                            {
                                List<AttributeValue> list = new List<AttributeValue>();
                                list.Add(new AttributeValue() { Name = str });
                                prop.SetValue(elem, Convert.ChangeType(list, prop.PropertyType), null);
                            }
                            else
                                prop.SetValue(elem, Convert.ChangeType(str, prop.PropertyType), null);
                        }

                    }
                    if (attribDb != null)
                    {
                        // A name that matches both a property and a user attribute is written
                        // twice, once by each loop.
                        foreach (var at in attribDb.GetUserAttributes().Where(c => attrMap.Any(map => map.Key == c.Name && (defaultMediaType == c.MType || c.MType == MediaType.MUndefined))).ToList())
                        {
                            int indexOfAtInPl = -1;
                            if (attrMap.TryGetValue(at.Name, out indexOfAtInPl) && indexOfAtInPl != -1)
                            {
                                string val = ValuesOfRow[indexOfAtInPl];
                                // SetValueIfNeed appends to the attribute's existing values rather
                                // than replacing them.
                                attribDb.SetValueIfNeed(elem, at, val);
                            }
                        }
                    }
                }
                catch (System.Exception e)
                {
                    Trace.WriteLine(e.Message);
                    // A bare throw keeps the original stack trace after the message is traced.
                    throw;
                }
            }
            else
                throw new NullReferenceException("Failed to retrieve or generate IMediaElem");
        }
    }
}
