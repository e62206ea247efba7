/*
 * Writes an object to an XML file and reads one back. Save serializes the instance under its
 * runtime type, and the static Load deserializes a file into the type the caller passes. Load
 * returns null when the file is missing or cannot be read as that type.
 */
using System;

namespace Solrovan.Serialization
{

	using System.Xml.Serialization;


	public class BaseSerializing
	{
		public void Save(string filename)
		{

            XmlSerializer xs = new XmlSerializer(GetType());
			// FileMode.CreateNew throws if the file exists, so any old file is deleted first.
			if (System.IO.File.Exists(filename))
				System.IO.File.Delete(filename);
            using (System.IO.FileStream fs = new System.IO.FileStream(filename, System.IO.FileMode.CreateNew))
            {
                xs.Serialize(fs, this);
            }
		}
		public static object Load(string filename, Type type)
		{
            object result = null;
            XmlSerializer xs = new XmlSerializer(type);
            if (!System.IO.File.Exists(filename))
                return null;
            try
            {
                using (System.IO.FileStream fs = new System.IO.FileStream(filename, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
                {
                    System.Xml.XmlReaderSettings settings = new System.Xml.XmlReaderSettings();
                    // DTDs are refused and no resolver is set, so the reader does not load
                    // external entities.
                    settings.DtdProcessing = System.Xml.DtdProcessing.Prohibit;
                    settings.XmlResolver = null;
                    using (System.Xml.XmlReader reader = System.Xml.XmlReader.Create(fs, settings))
                    {
                        result = xs.Deserialize(reader);
                    }
                }
            }
            catch
            {
                // Malformed XML or a type mismatch gives null rather than an exception.
                result = null;
            }
			
			return result;
		}
	}
}
