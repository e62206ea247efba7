/*
 * Dialog that lets the user type a desired total cost with discount and asks the tariffication
 * object to adjust its amount discount to reach it. The constructor reads that discount once and
 * shares the same `UsedDiscount` instance with the handlers, so after an adjustment its `Value` is
 * what the result labels and `AmountDiscountValue` report. If no amount discount exists, Calculate
 * and Apply are disabled and nothing else is filled in. Calculate validates the typed cost, runs
 * the adjustment and shows the recomputed cost. Apply only closes the dialog with OK, and the
 * caller then reads `AmountDiscountValue`.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using CommonUtils.Annotations;
using MediaPlanner.ObjectModel;
using MediaPlanner.Properties;

namespace MediaPlanner.Forms
{
    internal class AdjustAmountDiscountForm : Form
    {
        [NotNull]
        private readonly MediaPlanForm.TarifficationBySchedules _tariffication;
        [CanBeNull]
        private readonly UsedDiscount _amountDiscount;
        private readonly decimal _costWithoutDiscount;
        
        /// <summary>
        /// Returns 0 when the tariffication had no amount discount, which is also the case in which
        /// Apply is disabled.
        /// </summary>
        public double AmountDiscountValue => _amountDiscount?.Value ?? 0;
        
        public AdjustAmountDiscountForm([NotNull] MediaPlanForm.TarifficationBySchedules tariffication)
        {
            InitializeComponent();
            _tariffication = tariffication;
            _amountDiscount = tariffication.GetAmountDiscount();
            // Returning early leaves `_costWithoutDiscount` at 0 and the value labels with their
            // designer text; the disabled buttons keep the handlers from running with a null
            // discount.
            if (_amountDiscount == null)
            {
                calculateButton.Enabled = false;
                applyButton.Enabled = false;
                return;
            }

            discountMinValueLabel.Text = _amountDiscount.Discount.MinValue.ToString("F2", CultureInfo.CurrentCulture);
            discountMaxValueLabel.Text = _amountDiscount.Discount.MaxValue.ToString("F2", CultureInfo.CurrentCulture);
            currentDiscountValueLabel.Text = _amountDiscount.Value.ToString("F2", CultureInfo.CurrentCulture);
            // Kept as the upper bound for validation: a desired cost must be strictly below this
            // figure.
            _costWithoutDiscount = _tariffication.GetCost(true, false);
            costWithoutDiscountValueLabel.Text = _costWithoutDiscount.ToString("F2", CultureInfo.CurrentCulture);
            var cost_with_discount = _tariffication.GetCost(true, true);
            // Pre-fills the box with the current cost with discount, so pressing Calculate without
            // edits targets the present total.
            desiredCostTextBox.Text = cost_with_discount.ToString("F2", CultureInfo.CurrentCulture);
            desiredCostTextBox.Focus();
            // Result labels stay blank until Calculate has produced a value or an error.
            calculatedDiscountValueLabel.Text = string.Empty;
            calculatedCostWithDiscountValueLabel.Text = string.Empty;
        }

        private void CalculateButtonClick(object sender, EventArgs e)
        {
            // Repeats the constructor's null check, because the disabled button is the only other
            // thing that keeps this handler from running.
            if (_amountDiscount == null)
            {
                return;
            }
            if (!TryParseDesiredCostWithDiscount(out var cost_with_discount))
            {
                return;
            }
            try
            {
                // On success the cost is read again after `DiscardGrid` instead of echoing the
                // typed figure, so the label shows the cost the tariffication actually produces,
                // which can differ from what was entered.
                if (_tariffication.TryAdjustAmountDiscount(cost_with_discount))
                {
                    _tariffication.DiscardGrid();
                    var calculated_cost_with_discount = _tariffication.GetCost(true, true);
                    calculatedDiscountValueLabel.Text = _amountDiscount.Value.ToString("F2", CultureInfo.CurrentCulture);
                    calculatedCostWithDiscountValueLabel.Text = calculated_cost_with_discount.ToString("F2", CultureInfo.CurrentCulture);
                }
                else
                {
                    // A false result marks both labels as errors without a message box; only a
                    // thrown exception also shows its message.
                    calculatedDiscountValueLabel.Text = Resources.Str_Error;
                    calculatedCostWithDiscountValueLabel.Text = Resources.Str_Error;
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, Resources.Str_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                calculatedDiscountValueLabel.Text = Resources.Str_Error;
                calculatedCostWithDiscountValueLabel.Text = Resources.Str_Error;
            }
        }

        private void ApplyButtonClick(object sender, EventArgs e)
        {
            if (_amountDiscount == null)
            {
                return;
            }
            // Only Apply returns OK; the Cancel button gets `DialogResult.Cancel` in
            // `InitializeComponent` and needs no handler.
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Parses with the current culture and rejects, with a warning, text that fails to parse,
        /// negative values and values not below the cost without discount. With a cost without
        /// discount of 1000.00, 999.99 and 0 pass, 1000 and -5 fail. On failure `value` stays -1 if
        /// parsing threw, and otherwise keeps the rejected number.
        /// </summary>
        private bool TryParseDesiredCostWithDiscount(out decimal value)
        {
            value = -1;
            try
            {
                value = Convert.ToDecimal(desiredCostTextBox.Text, CultureInfo.CurrentCulture);
            }
            catch (Exception)
            {
                MessageBox.Show(Resources.Str_AnErrorOccurredWhileParsingTheDecimalValue, Resources.Str_Warning, 
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            if (value < 0)
            {
                MessageBox.Show(Resources.Str_CostWithDiscountMustBeAPositiveValue, Resources.Str_Warning, 
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            if (_costWithoutDiscount <= value)
            {
                MessageBox.Show(Resources.Str_CostWithDiscountMustBeLessThanTheCostWithoutDiscount, Resources.Str_Warning, 
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Disposes the designer component container before the base form releases its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private IContainer components;
        private Label discountMaxValueLabel;
        private Label discountMinValueLabel;
        private Label discountMaxTextLabel;
        private Label discountMinTextLabel;
        private Button cancelButton;
        private Button applyButton;
        private Label desiredCostLabel;
        private TextBox desiredCostTextBox;
        private Label сostWithoutDiscountTextLabel;
        private Label costWithoutDiscountValueLabel;
        private Button calculateButton;
        private Label calculatedDiscountTextLabel;
        private Label calculatedCostWithDiscountTextLabel;
        private Label calculatedDiscountValueLabel;
        private Label calculatedCostWithDiscountValueLabel;
        private Label currentDiscountTextLabel;
        private Label currentDiscountValueLabel;

        /// <summary>
        /// Sizes, positions and texts come from the form's resource file through `ApplyResources`.
        /// Only the Apply and Calculate clicks are wired here, and layout is suspended while the
        /// controls are added.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AdjustAmountDiscountForm));
            discountMaxValueLabel = new Label();
            discountMinValueLabel = new Label();
            discountMaxTextLabel = new Label();
            discountMinTextLabel = new Label();
            cancelButton = new Button();
            applyButton = new Button();
            desiredCostLabel = new Label();
            desiredCostTextBox = new TextBox();
            сostWithoutDiscountTextLabel = new Label();
            costWithoutDiscountValueLabel = new Label();
            calculateButton = new Button();
            calculatedDiscountTextLabel = new Label();
            calculatedCostWithDiscountTextLabel = new Label();
            calculatedDiscountValueLabel = new Label();
            calculatedCostWithDiscountValueLabel = new Label();
            currentDiscountTextLabel = new Label();
            currentDiscountValueLabel = new Label();
            SuspendLayout();
            // 
            // discountMaxValueLabel
            // 
            resources.ApplyResources(discountMaxValueLabel, "discountMaxValueLabel");
            discountMaxValueLabel.Name = "discountMaxValueLabel";
            // 
            // discountMinValueLabel
            // 
            resources.ApplyResources(discountMinValueLabel, "discountMinValueLabel");
            discountMinValueLabel.Name = "discountMinValueLabel";
            // 
            // discountMaxTextLabel
            // 
            resources.ApplyResources(discountMaxTextLabel, "discountMaxTextLabel");
            discountMaxTextLabel.Name = "discountMaxTextLabel";
            // 
            // discountMinTextLabel
            // 
            resources.ApplyResources(discountMinTextLabel, "discountMinTextLabel");
            discountMinTextLabel.Name = "discountMinTextLabel";
            // 
            // cancelButton
            // 
            cancelButton.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(cancelButton, "cancelButton");
            cancelButton.Name = "cancelButton";
            cancelButton.UseVisualStyleBackColor = true;
            // 
            // applyButton
            // 
            resources.ApplyResources(applyButton, "applyButton");
            applyButton.Name = "applyButton";
            applyButton.UseVisualStyleBackColor = true;
            applyButton.Click += ApplyButtonClick;
            // 
            // desiredCostLabel
            // 
            resources.ApplyResources(desiredCostLabel, "desiredCostLabel");
            desiredCostLabel.Name = "desiredCostLabel";
            // 
            // desiredCostTextBox
            // 
            resources.ApplyResources(desiredCostTextBox, "desiredCostTextBox");
            desiredCostTextBox.Name = "desiredCostTextBox";
            // 
            // сostWithoutDiscountTextLabel
            // 
            resources.ApplyResources(сostWithoutDiscountTextLabel, "сostWithoutDiscountTextLabel");
            сostWithoutDiscountTextLabel.Name = "сostWithoutDiscountTextLabel";
            // 
            // costWithoutDiscountValueLabel
            // 
            resources.ApplyResources(costWithoutDiscountValueLabel, "costWithoutDiscountValueLabel");
            costWithoutDiscountValueLabel.Name = "costWithoutDiscountValueLabel";
            // 
            // calculateButton
            // 
            resources.ApplyResources(calculateButton, "calculateButton");
            calculateButton.Name = "calculateButton";
            calculateButton.UseVisualStyleBackColor = true;
            calculateButton.Click += CalculateButtonClick;
            // 
            // calculatedDiscountTextLabel
            // 
            resources.ApplyResources(calculatedDiscountTextLabel, "calculatedDiscountTextLabel");
            calculatedDiscountTextLabel.Name = "calculatedDiscountTextLabel";
            // 
            // calculatedCostWithDiscountTextLabel
            // 
            resources.ApplyResources(calculatedCostWithDiscountTextLabel, "calculatedCostWithDiscountTextLabel");
            calculatedCostWithDiscountTextLabel.Name = "calculatedCostWithDiscountTextLabel";
            // 
            // calculatedDiscountValueLabel
            // 
            resources.ApplyResources(calculatedDiscountValueLabel, "calculatedDiscountValueLabel");
            calculatedDiscountValueLabel.Name = "calculatedDiscountValueLabel";
            // 
            // calculatedCostWithDiscountValueLabel
            // 
            resources.ApplyResources(calculatedCostWithDiscountValueLabel, "calculatedCostWithDiscountValueLabel");
            calculatedCostWithDiscountValueLabel.Name = "calculatedCostWithDiscountValueLabel";
            // 
            // currentDiscountTextLabel
            // 
            resources.ApplyResources(currentDiscountTextLabel, "currentDiscountTextLabel");
            currentDiscountTextLabel.Name = "currentDiscountTextLabel";
            // 
            // currentDiscountValueLabel
            // 
            resources.ApplyResources(currentDiscountValueLabel, "currentDiscountValueLabel");
            currentDiscountValueLabel.Name = "currentDiscountValueLabel";
            // 
            // AdjustAmountDiscountForm
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(calculatedCostWithDiscountValueLabel);
            Controls.Add(currentDiscountValueLabel);
            Controls.Add(costWithoutDiscountValueLabel);
            Controls.Add(calculatedDiscountValueLabel);
            Controls.Add(discountMaxValueLabel);
            Controls.Add(discountMinValueLabel);
            Controls.Add(calculatedCostWithDiscountTextLabel);
            Controls.Add(calculatedDiscountTextLabel);
            Controls.Add(currentDiscountTextLabel);
            Controls.Add(сostWithoutDiscountTextLabel);
            Controls.Add(discountMaxTextLabel);
            Controls.Add(discountMinTextLabel);
            Controls.Add(cancelButton);
            Controls.Add(calculateButton);
            Controls.Add(applyButton);
            Controls.Add(desiredCostLabel);
            Controls.Add(desiredCostTextBox);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "AdjustAmountDiscountForm";
            ShowIcon = false;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
