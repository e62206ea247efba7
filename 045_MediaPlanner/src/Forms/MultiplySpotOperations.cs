using System;
using System.Collections.Generic;
using MediaPlanner.ObjectModel;
using System.Windows.Forms;

namespace MediaPlanner.Forms
{
    // TODO(045): skeleton written from its callers (kind, namespace, constructors); members still to add.
    public partial class MultiplySpotOperations : Form
    {
        public MultiplySpotOperations(MediaPlanner.ObjectModel.OperationType operation, MediaGridView mediaGridView, List<Wintellect.PowerCollections.Pair<ReferenceSet<Phonogram>.ReferenceItem, int[]>> spots)
        {
            InitializeComponent();
        }
    }
}
