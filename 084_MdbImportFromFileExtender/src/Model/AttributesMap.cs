/*
 * Binds one source-file column index to a record property, and raises change notifications when
 * either value is set. The list of selectable properties comes from the import view model passed
 * to the second constructor. With the parameterless constructor, which is used when a preset is
 * read back from JSON, there is no view model and that list is null. The list is left out of JSON.
 */
using MdbImportFromFileExtender.ViewModels;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace MdbImportFromFileExtender.Model
{
    public class AttributesMap : ViewModelBase
    {
        private MediaElemProperty _mElemProperty;
        private ImportViewModel _importVm;
        private int _indexOfColumn;
        public int IndexOfColumn 
        {
            get
            {
                return this._indexOfColumn;
            }
            set
            {
                this._indexOfColumn = value;
                OnPropertyChanged("IndexOfColumn");
            }
        }
        public MediaElemProperty MElemProperty 
        {
            get
            {
                return this._mElemProperty;
            }
            set
            {
                this._mElemProperty = value;
                OnPropertyChanged("MElemProperty");
            }
        }
        [JsonIgnore]
        public List<MediaElemProperty> AllMediaElemProperies
        {
            get
            {
                if (_importVm != null)
                    return _importVm.AllMediaProperties;
                return null;
            }
        }
        public AttributesMap()
        {
        }
        public AttributesMap(ImportViewModel importVm, MediaElemProperty _elem)
        {
            this._importVm = importVm;
            this.MElemProperty = _elem;
        }
    }
}
