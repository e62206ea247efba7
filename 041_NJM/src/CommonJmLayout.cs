using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace NJM
{
    using NJM.Model;

    /// <summary>
    /// A layout: its info and its pages.
    /// </summary>
    [DataContract(Namespace = ConstName.DataContractNamespace, Name = ConstName.LayoutName)]
    [KnownType(typeof(CommonJmPage))]
    public class CommonJmLayout : LayoutInfo, ILayout
    {
        public CommonJmLayout()
        {
            Pages = new List<IPage>();
        }

        public CommonJmLayout(string id, string name, bool ready, bool master) : base(id, name, ready, master)
        {
            Pages = new List<IPage>();
        }

        private List<IPage> _pages;

        [DataMember]
        public List<IPage> Pages
        {
            get => _pages;
            set
            {
                _pages = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Pages)));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
