using System;
using System.Collections.Generic;
using MediaPlanner.ObjectModel;
using System.Windows.Forms;

namespace MediaPlanner.Forms
{
    // TODO(045): skeleton written from its callers (kind, namespace, constructors); members still to add.
    public partial class PaymentForm : Form
    {
        public PaymentForm(MediaPlannerControl component, Covenantee covenantee)
        {
            InitializeComponent();
        }

        public PaymentForm(MediaPlannerControl component, Covenantee covenantee, int paymentId)
        {
            InitializeComponent();
        }
    }
}
