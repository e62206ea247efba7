using System;
using System.Collections.Generic;
using MediaPlanner.ObjectModel;
using System.Windows.Forms;

namespace MediaPlanner.Forms
{
    // TODO(045): skeleton written from its callers (kind, namespace, constructors); members still to add.
    public partial class BillForm : Form
    {
        public BillForm(MediaPlannerControl component, Covenantee covenantee, MediaPlan mediaPlan, Account account, IWin32Window owner)
        {
            InitializeComponent();
        }

        public BillForm(MediaPlannerControl component, Account account, IWin32Window owner)
        {
            InitializeComponent();
        }

        public BillForm(MediaPlannerControl component, MediaPlan mediaPlan, IWin32Window owner)
        {
            InitializeComponent();
        }
    }
}
