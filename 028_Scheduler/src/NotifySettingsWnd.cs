/*
 * A modal dialog for editing the mail notification settings of a TaskSettings object: three
 * recipient boxes (success, without effect, fail), plus a subject and a body that can hold
 * placeholder tokens. The constructor copies the task's values into the controls and builds one
 * shared context menu. Its items append a token to whichever control button1 or button2 last
 * stored in the menu's Tag. OK writes the values back into the task. The test button picks one
 * valid address, fills the placeholders with sample values and sends on a background task while a
 * WaitingBox is shown modally.
 */
namespace Scheduler
{
    using CommonHandlers.EmailSender;
    using D3API;
    using D3API.Helpers;
    using System;
    using System.Windows.Forms;

    internal class NotifySettingsWnd : Form
    {
        private System.ComponentModel.IContainer components;
        private Button okBtn;
        private Button cancelBtn;
        private TextBox sbjTxt;
        private Label label1;
        private RichTextBox bodyRTxt;
        private Label label2;
        private Button button1;
        private Button button2;
        private Label label3;
        private TextBox mailSuccessTxt;
        private Label label4;
        private TextBox mailFailTxt;
        private Button sendTestBtn;
        private GroupBox groupBox1;
        /// <summary>
        /// The task object is edited in place, and only by okBtn_Click, so closing through Cancel
        /// leaves it unchanged.
        /// </summary>
        private TaskSettings _scheduledTask;
        /// <summary>
        /// One menu serves both the subject and the body. Its Tag holds the target control, set
        /// just before each Show, and ShowMessageMenuItem depends on the order in which the items
        /// are added.
        /// </summary>
        private ContextMenu _contextMenu = new ContextMenu();
        private Label label5;
        private TextBox mailWithoutEffectTxt;

        internal NotifySettingsWnd(TaskSettings to_edit)
        {
            _scheduledTask = to_edit;
            InitializeComponent();

            mailSuccessTxt.Text = _scheduledTask.MailAddressOnSuccess;
            mailWithoutEffectTxt.Text = _scheduledTask.MailAddressOnWithoutEffect;
            mailFailTxt.Text = _scheduledTask.MailAddressOnFail;

            // Subject and body are loaded only when at least one address is set; otherwise the
            // controls keep the text applied from the form's resources.
            if (!String.IsNullOrEmpty(_scheduledTask.MailAddressOnSuccess) ||
                !String.IsNullOrEmpty(_scheduledTask.MailAddressOnWithoutEffect) ||
                !String.IsNullOrEmpty(_scheduledTask.MailAddressOnFail))
            {
                if (!String.IsNullOrEmpty(_scheduledTask.MailSubject))
                {
                    sbjTxt.Text = _scheduledTask.MailSubject;
                }

                if (!String.IsNullOrEmpty(_scheduledTask.MailBody))
                {
                    bodyRTxt.Text = _scheduledTask.MailBody;
                }
            }

            // Each item's Tag is the literal token that OnClick appends. %MESSAGE% must stay the
            // last item added, because ShowMessageMenuItem toggles the last item.
            MenuItem menu = new MenuItem(Properties.Scheduler.menu_ACTION, OnClick) {Tag = "%ACTION%"};
            _contextMenu.MenuItems.Add(menu);

            menu = new MenuItem(Properties.Scheduler.menu_ACTION_NAME, OnClick) {Tag = "%ACTION_NAME%"};
            _contextMenu.MenuItems.Add(menu);

            menu = new MenuItem(Properties.Scheduler.menu_DATETIME, OnClick) {Tag = "%DATETIME%"};
            _contextMenu.MenuItems.Add(menu);

            menu = new MenuItem(Properties.Scheduler.menu_RESULT, OnClick) {Tag = "%RESULT%"};
            _contextMenu.MenuItems.Add(menu);

            menu = new MenuItem(Properties.Scheduler.menu_MESSAGE, OnClick) {Tag = "%MESSAGE%"};
            _contextMenu.MenuItems.Add(menu);
        }

        /// <summary>
        /// Appends the clicked item's token to the end of the target's text, not at the caret, so a
        /// subject "Run " becomes "Run %ACTION%" after picking the action item.
        /// </summary>
        private void OnClick(object sender, EventArgs event_args)
        {
            if (!(sender is MenuItem menu))
            {
                return;
            }

            // If no button has set a target yet, the click is ignored.
            if (!(_contextMenu.Tag is Control control))
            {
                return;
            }

            control.Text += (string) menu.Tag;
        }

        private void okBtn_Click(object sender, EventArgs e)
        {
            // Addresses are stored trimmed, while validation and the test send use the untrimmed
            // text.
            _scheduledTask.MailAddressOnSuccess = mailSuccessTxt.Text.Trim();
            _scheduledTask.MailAddressOnWithoutEffect = mailWithoutEffectTxt.Text.Trim();
            _scheduledTask.MailAddressOnFail = mailFailTxt.Text.Trim();

            // This is the same rule as in the constructor: with all three addresses empty, the
            // task keeps its previous subject and body.
            if (!String.IsNullOrEmpty(_scheduledTask.MailAddressOnSuccess) ||
                !String.IsNullOrEmpty(_scheduledTask.MailAddressOnWithoutEffect) ||
                !String.IsNullOrEmpty(_scheduledTask.MailAddressOnFail))
            {
                _scheduledTask.MailSubject = sbjTxt.Text;
                _scheduledTask.MailBody = bodyRTxt.Text;
            }

            // Setting DialogResult on a modally shown form closes it.
            DialogResult = DialogResult.OK;
        }

        private async void sendTestBtn_Click(object sender, EventArgs e)
        {
            // Without a configured sender, an error box is shown and nothing is sent.
            IEmailSender mail_sender = Solrovan.SolrovanEnvironment.EmailSenderImpl;
            if (mail_sender is null)
            {
                MessageBox.Show(
                    this,
                    Properties.Scheduler.ErrorBody_EmailSender,
                    Properties.Scheduler.ErrorTitle_EmailSender,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                return;
            }

            string mail;
            string action;
            string name;
            string result;

            // Boxes are checked in the order success, without effect, fail, and only the first
            // non-empty valid one receives the test. The sample action, name and result match that
            // box; for example, the fail box yields result "FAIL: FAILED".
            if (!String.IsNullOrEmpty(mailSuccessTxt.Text) && IsValidMail(mailSuccessTxt.Text))
            {
                mail = mailSuccessTxt.Text;
                action = "Task";
                name = "Success test task";
                result = "OK: SUCCESS";
            }
            else if (!String.IsNullOrEmpty(mailWithoutEffectTxt.Text) && IsValidMail(mailWithoutEffectTxt.Text))
            {
                mail = mailWithoutEffectTxt.Text;
                action = "Step";
                name = "Without effect test step";
                result = "WITHOUT EFFECT: WITHOUT EFFECT";
            }
            else if (!String.IsNullOrEmpty(mailFailTxt.Text) && IsValidMail(mailFailTxt.Text))
            {
                mail = mailFailTxt.Text;
                action = "Step";
                name = "Failed test step";
                result = "FAIL: FAILED";
            }
            else
            {
                MessageBox.Show(
                    this,
                    Properties.Scheduler.WarnBody_EmailEmpty,
                    Properties.Scheduler.WarnTitle_EmailEmpty,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return;
            }

            // The lambda receives a token name without percent signs and rebuilds "%name%" to pick
            // a sample value. An unknown name maps back to its own token text, so it stays
            // visible, and %MESSAGE% becomes empty. The second argument is not used.
            Func<string, string, string> replace_function = (s, fmt) =>
                                                                {
                                                                    string item = "%" + s + "%";
                                                                    switch (item)
                                                                    {
                                                                        case "%ACTION%":
                                                                            return action;
                                                                        case "%ACTION_NAME%":
                                                                            return name;
                                                                        case "%DATETIME%":
                                                                            // "G" is the general date and long time pattern of
                                                                            // the current culture.
                                                                            return DateTime.Now.ToString("G");
                                                                        case "%RESULT%":
                                                                            return result;
                                                                        case "%MESSAGE%":
                                                                            return String.Empty;
                                                                        default:
                                                                            return item;
                                                                    }
                                                                };

            string sbj = StringHelper.Replace(sbjTxt.Text, replace_function);
            string body = StringHelper.Replace(bodyRTxt.Text, replace_function);

            // The same source is given to the WaitingBox and to the send call, so both share one
            // cancellation token.
            using (System.Threading.CancellationTokenSource cts = new System.Threading.CancellationTokenSource())
            {
                WaitingBox waiter = new WaitingBox(Properties.Scheduler.msg_SendingTestMail, cts);
                // Written on the worker thread and read only after the task has been awaited.
                Exception send_res = null;
                System.Threading.Tasks.Task sending_mail = System.Threading.Tasks.Task.Factory.StartNew(
                    () =>
                        {
                            try
                            {
                                mail_sender.SendBlocking(
                                    mail,
                                    sbj,
                                    body,
                                    null,
                                    cts.Token);
                            }
                            catch (Exception ex)
                            {
                                // If the exception is an AggregateException, only its
                                // InnerException is reported.
                                send_res = ex as AggregateException != null ?
                                           ex.InnerException :
                                           ex;
                            }
                            finally
                            {
                                // The wait box is closed in finally, whether the send succeeds or
                                // fails, so ShowDialog below can return.
                                waiter.CloseWait();
                            }
                        },
                    cts.Token);
                // ShowDialog runs a modal loop on the UI thread until CloseWait is called; the
                // await then waits for the task itself to finish.
                waiter.ShowDialog();
                await sending_mail;

                // On failure, the sender's exception message is shown under the error text.
                if (send_res != null)
                {
                    MessageBox.Show(
                        Properties.Scheduler.msg_ErrorSendingMail + Environment.NewLine + send_res.Message,
                        Properties.Scheduler.msg_SendingTestMail,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    return;
                }

                if (!sending_mail.IsCanceled)
                {
                    MessageBox.Show(
                        Properties.Scheduler.msg_EMailSendOk,
                        Properties.Scheduler.msg_SendingTestMail,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                }
            }
        }

        /// <summary>
        /// Shared by all three address boxes. An empty box is accepted. Invalid text shows an
        /// error, cancels validation so focus stays in the box, and selects the text for
        /// correction.
        /// </summary>
        private void MailTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!(sender is TextBox tb))
            {
                return;
            }

            if (String.IsNullOrEmpty(tb.Text))
            {
                return;
            }

            if (IsValidMail(tb.Text))
            {
                return;
            }

            MessageBox.Show(
                this,
                String.Format(Properties.Scheduler.ErrorBody_MailInvalid, tb.Text),
                Properties.Scheduler.ErrorTitle_MailInvalid,
                MessageBoxButtons.OK,
                MessageBoxIcon.Error);
            e.Cancel = true;
            tb.SelectAll();
        }

        /// <summary>
        /// Validity means that EmailSenderExtender.SetRecepientsInMsg returns true for a throwaway
        /// MailMessage. Any exception it throws counts as invalid.
        /// </summary>
        private bool IsValidMail(string multiadress_string)
        {
            try
            {
                using (System.Net.Mail.MailMessage message = new System.Net.Mail.MailMessage())
                {
                    return EmailSenderExtender.SetRecepientsInMsg(multiadress_string, message);
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Given the constructor's order, the last item is %MESSAGE%, so this shows or hides only
        /// that token.
        /// </summary>
        private void ShowMessageMenuItem(bool show)
        {
            _contextMenu.MenuItems[_contextMenu.MenuItems.Count - 1].Visible = show;
        }

        /// <summary>
        /// For the subject, the %MESSAGE% token is hidden. PointToClient turns the screen cursor
        /// position into button coordinates, so the menu opens where the user clicked.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            ShowMessageMenuItem(false);
            _contextMenu.Tag = sbjTxt;
            _contextMenu.Show(button1, button1.PointToClient(Cursor.Position));
        }

        /// <summary>
        /// For the body, all five tokens are offered, including %MESSAGE%.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            ShowMessageMenuItem(true);
            _contextMenu.Tag = bodyRTxt;
            _contextMenu.Show(button2, button2.PointToClient(Cursor.Position));
        }

        /// <summary>
        /// Releases the designer component container, if one was created, before the base form
        /// disposes its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and applies layout and text from resources. cancelBtn returns
        /// DialogResult.Cancel and is the form's CancelButton, so Esc closes without touching the
        /// task. All three address boxes are wired to MailTextBox_Validating.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NotifySettingsWnd));
            this.okBtn = new System.Windows.Forms.Button();
            this.cancelBtn = new System.Windows.Forms.Button();
            this.sbjTxt = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.bodyRTxt = new System.Windows.Forms.RichTextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.mailSuccessTxt = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.mailFailTxt = new System.Windows.Forms.TextBox();
            this.sendTestBtn = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label5 = new System.Windows.Forms.Label();
            this.mailWithoutEffectTxt = new System.Windows.Forms.TextBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // okBtn
            // 
            resources.ApplyResources(this.okBtn, "okBtn");
            this.okBtn.Name = "okBtn";
            this.okBtn.UseVisualStyleBackColor = true;
            this.okBtn.Click += new System.EventHandler(this.okBtn_Click);
            // 
            // cancelBtn
            // 
            this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.cancelBtn, "cancelBtn");
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.UseVisualStyleBackColor = true;
            // 
            // sbjTxt
            // 
            resources.ApplyResources(this.sbjTxt, "sbjTxt");
            this.sbjTxt.Name = "sbjTxt";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // bodyRTxt
            // 
            resources.ApplyResources(this.bodyRTxt, "bodyRTxt");
            this.bodyRTxt.Name = "bodyRTxt";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            resources.ApplyResources(this.button2, "button2");
            this.button2.Name = "button2";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // mailSuccessTxt
            // 
            resources.ApplyResources(this.mailSuccessTxt, "mailSuccessTxt");
            this.mailSuccessTxt.Name = "mailSuccessTxt";
            this.mailSuccessTxt.Validating += new System.ComponentModel.CancelEventHandler(this.MailTextBox_Validating);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // mailFailTxt
            // 
            resources.ApplyResources(this.mailFailTxt, "mailFailTxt");
            this.mailFailTxt.Name = "mailFailTxt";
            this.mailFailTxt.Validating += new System.ComponentModel.CancelEventHandler(this.MailTextBox_Validating);
            // 
            // sendTestBtn
            // 
            resources.ApplyResources(this.sendTestBtn, "sendTestBtn");
            this.sendTestBtn.Name = "sendTestBtn";
            this.sendTestBtn.UseVisualStyleBackColor = true;
            this.sendTestBtn.Click += new System.EventHandler(this.sendTestBtn_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.mailWithoutEffectTxt);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.mailSuccessTxt);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.mailFailTxt);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // mailWithoutEffectTxt
            // 
            resources.ApplyResources(this.mailWithoutEffectTxt, "mailWithoutEffectTxt");
            this.mailWithoutEffectTxt.Name = "mailWithoutEffectTxt";
            this.mailWithoutEffectTxt.Validating += new System.ComponentModel.CancelEventHandler(this.MailTextBox_Validating);
            // 
            // NotifySettingsWnd
            // 
            this.AccessibleRole = System.Windows.Forms.AccessibleRole.Dialog;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelBtn;
            this.ControlBox = false;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.sendTestBtn);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.bodyRTxt);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.sbjTxt);
            this.Controls.Add(this.cancelBtn);
            this.Controls.Add(this.okBtn);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NotifySettingsWnd";
            this.ShowIcon = false;
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
