// Stand-in for ICSharpCode.TreeView's SharpTreeNode: a node of a bindable tree with its children,
// parent, expanded and hidden flags. It is a data contract in the namespace the program's saved
// filter trees name ("http://ICSharpCode.TreeView"), so a saved tree keeps its children.
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;

namespace ICSharpCode.TreeView
{
    [DataContract(Namespace = "http://ICSharpCode.TreeView", IsReference = true)]
    public class SharpTreeNode : INotifyPropertyChanged
    {
        private SharpTreeNodeCollection _children;
        private bool _isExpanded;
        private bool _isHidden;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The node whose Children hold this one; null for a root.
        /// </summary>
        public SharpTreeNode Parent { get; internal set; }

        public SharpTreeNodeCollection Children
        {
            // Created on first use, also for a node made by deserialization, which runs no
            // constructor.
            get { return _children ?? (_children = new SharpTreeNodeCollection(this)); }
        }

        [DataMember(Name = "Children", Order = 100)]
        private List<SharpTreeNode> ChildNodes
        {
            get { return Children.ToList(); }
            set
            {
                Children.Clear();
                if (value != null)
                    foreach (var node in value)
                        Children.Add(node);
            }
        }

        public bool IsExpanded
        {
            get { return _isExpanded; }
            set
            {
                if (_isExpanded != value)
                {
                    _isExpanded = value;
                    RaisePropertyChanged("IsExpanded");
                }
            }
        }

        public bool IsHidden
        {
            get { return _isHidden; }
            set
            {
                if (_isHidden != value)
                {
                    _isHidden = value;
                    RaisePropertyChanged("IsHidden");
                }
            }
        }

        protected void RaisePropertyChanged(string name)
        {
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(name));
        }
    }
}
