using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace NJM
{
    using NJM.Model;

    /// <summary>
    /// Base of a page: the page's background fields (optional in stored data) and the change
    /// notification its properties raise.
    /// </summary>
    [DataContract(Namespace = ConstName.DataContractNamespace)]
    public class AdvancedPageFields : INotifyPropertyChanged
    {
        [DataMember(IsRequired = false)]
        public object BackgroundGradient { get; set; }

        [DataMember(IsRequired = false)]
        public string BackgroundImage { get; set; }

        [DataMember(IsRequired = false)]
        public PictStretch BackgroundStretch { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string property_name = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(property_name));
        }
    }
}
