using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using MediaPlanner.ObjectModel;

namespace MediaPlanner.Forms
{
    /// <summary>
    /// Edits the steps of a stepping tariff scale: a ratio for each range of spot durations. The
    /// steps are edited as copies; the caller takes them with GetStepTariffingItems.
    /// </summary>
    public partial class StepTariffScaleForm : Form
    {
        private readonly int tariffScaleId;
        private readonly BindingList<StepTariffingItem> steps;

        public StepTariffScaleForm(int tariffScaleId, List<StepTariffingItem> stepItems)
        {
            InitializeComponent();
            this.tariffScaleId = tariffScaleId;
            steps = new BindingList<StepTariffingItem>(stepItems.Select(x => x.CreateCopy()).ToList());
            steps.AllowNew = true;
            stepsGrid.DataSource = steps;
        }

        public List<StepTariffingItem> GetStepTariffingItems()
        {
            foreach (var step in steps)
                step.TariffScaleId = tariffScaleId;
            return steps.OrderBy(x => x.MinDuration).ToList();
        }
    }
}
