/*
 * Holds one set of import settings, including the column map, creation and first-row flags, code
 * page, file type, separator and path, and stores it as JSON with Newtonsoft.Json. SetValues fills
 * all settings in one call, usually before Serialize. Serialize writes indented JSON over any
 * existing file, and traces and rethrows errors. Deserialize instead shows an error message box
 * and returns null when reading or parsing fails, so callers must check for null. Each loaded
 * AttributesMap comes back through its parameterless constructor, without a view model.
 */
using Solrovan;
using MdbImportFromFileExtender.Properties;
using Newtonsoft.Json;
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Windows;

namespace MdbImportFromFileExtender.Model
{
    public class Preset
    {
        public ObservableCollection<AttributesMap> AttributesMapObservable { get; set; }
        public MediaType DefaultMediaTime { get; set; }
        public bool CreateNewIfNeed { get; set; }
        public bool IgnoreFirstRow { get; set; }
        public int EncodingCodepage { get; set; }
        public string DefaultFileType { get; set; }
        public string DefaultSeparator { get; set; }
        public string DefaultFilePath { get; set; }
        public void SetValues(ObservableCollection<AttributesMap> attrMap, bool createNewIfNeed, bool ignoreFirstRow, MediaType defaultMediaTime, int encodingCode, string defaultFileType, string defaultSeparator, string defaultFilePath)
        {
            this.AttributesMapObservable = attrMap;
            this.CreateNewIfNeed = createNewIfNeed;
            this.IgnoreFirstRow = ignoreFirstRow;
            this.DefaultMediaTime = defaultMediaTime;
            this.EncodingCodepage = encodingCode;
            this.DefaultFileType = defaultFileType;
            this.DefaultSeparator = defaultSeparator;
            this.DefaultFilePath = defaultFilePath;
        }

        public void Serialize(string path)
        {
            try
            {
                string serializedPreset = JsonConvert.SerializeObject(this, Formatting.Indented);

                File.WriteAllText(path, serializedPreset);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
                throw ex;
            }
        }

        public static Preset Deserialize(string path)
        {
            try
            {
                string serializedPreset = File.ReadAllText(path);

                return JsonConvert.DeserializeObject<Preset>(serializedPreset);
            }
            catch
            {
                 MessageBox.Show(Resources.msgPresetNotLoaded, Resources.msgErrorTitle, MessageBoxButton.OK, MessageBoxImage.Error);
            }
            return null;
        }
    }
}
