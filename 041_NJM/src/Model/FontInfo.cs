/*
 * Serializable font description of face, size, italic and bold, set up for a property editor. Each
 * property carries the "GroupCommon" group, which the class attributes place on the "TabCommon"
 * tab, and takes its label from a resource key. Every setter assigns and then raises
 * PropertyChanged without comparing to the old value, so repeated assignments still notify.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using CommonAttributes;

namespace NJM.Model
{
    using CommonAttributes.PropertyEditor;

    [DataContract(Namespace = ConstName.DataContractNamespace)]
    [Tab("TabCommon", typeof(Properties.Resources))]
    [GroupForTab("GroupCommon", typeof(Properties.Resources), "TabCommon")]
    public class FontInfo : INotifyPropertyChanged
    {
        [DataMember]
        [GroupForItem("GroupCommon")]
        [PropertyItem("FontFamily", typeof(Properties.Resources), EditorId = "FontFaceEditor")]
        public string FaceName
        {
            get => _faceName;
            set
            {
                _faceName = value;
                OnPropertyChanged(nameof(FaceName));
            }
        }
        /// <summary>
        /// The field initializers and the constructor give the same defaults: Arial at size 1,
        /// neither bold nor italic. DataContract deserialization runs neither of them, so members
        /// absent from stored data keep the type defaults, null and 0.
        /// </summary>
        private string _faceName = "Arial";

        [DataMember]
        [GroupForItem("GroupCommon")]
        [PropertyItem("FontSize", typeof(Properties.Resources))]
        public float FontSize
        {
            get => _fontSize;
            set
            {
                _fontSize = value;
                OnPropertyChanged(nameof(FontSize));
            }
        }
        private float _fontSize = 1;

        [DataMember]
        [GroupForItem("GroupCommon")]
        [PropertyItem("FontItalic", typeof(Properties.Resources))]
        public bool Italic
        {
            get { return _italic; }
            set { _italic = value; OnPropertyChanged(nameof(Italic)); }
        }
        private bool _italic;

        [DataMember]
        [GroupForItem("GroupCommon")]
        [PropertyItem("FontBold", typeof(Properties.Resources))]
        public bool Bold
        {
            get { return _bold; }
            set { _bold = value; OnPropertyChanged(nameof(Bold)); }
        }
        private bool _bold;

        /// <summary>
        /// Restating the defaults through the setters raises PropertyChanged, but nothing can be
        /// subscribed yet, so only the assigned values matter.
        /// </summary>
        public FontInfo()
        {
            FaceName = "Arial";
            FontSize = 1;
            Italic = false;
            Bold = false;
        }

        #region INotifyPropertyChanged methods

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
