using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MatrixTypes;
using RouterManualControl.Properties;

namespace RouterManualControl.CommonForms
{
    /// <summary>
    /// Sends one request of an item manager to the matrix (load its items, save an item, remove
    /// items) and waits, showing what it waits for, until the answer comes: the loaded list, the
    /// matrix's notice of the saved or removed item, an error or a timeout. OK means the matrix
    /// carried it out; ReplyResult then holds a SuccessResult, else an ErrorResult (or null when
    /// the user cancelled).
    /// </summary>
    public class AsyncRequestForm : Form
    {
        private readonly ICustomItemManager manager;
        private readonly AsyncEventType eventType;
        private readonly List<ICustomItem> requestItems = new List<ICustomItem>();
        private bool finished;

        public AsyncRequestForm(ICustomItemManager itemManager)
            : this(itemManager, AsyncEventType.LoadData, (List<ICustomItem>)null)
        {
        }

        public AsyncRequestForm(ICustomItemManager itemManager, AsyncEventType type, ICustomItem item)
            : this(itemManager, type, item == null ? null : new List<ICustomItem> { item })
        {
        }

        public AsyncRequestForm(ICustomItemManager itemManager, AsyncEventType type, List<ICustomItem> items)
        {
            manager = itemManager;
            eventType = type;
            if (items != null)
                requestItems.AddRange(items);

            string title, text;
            switch (type)
            {
                case AsyncEventType.SaveData:
                    title = Resources.DataSaving;
                    text = Resources.DataSavingProcess;
                    break;
                case AsyncEventType.RemoveData:
                    title = Resources.DataDeleting;
                    text = Resources.DataDeletingProcess;
                    break;
                default:
                    title = Resources.DataLoading;
                    text = Resources.DataLoadingProcess;
                    break;
            }

            Text = title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(320, 90);
            Controls.Add(new Label { Text = text, Location = new Point(12, 15), Size = new Size(296, 30) });
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(233, 55), Size = new Size(75, 23) };
            Controls.Add(cancel);
            CancelButton = cancel;
        }

        /// <summary>
        /// SuccessResult or ErrorResult once the answer came; null while waiting or after cancel.
        /// </summary>
        public object ReplyResult { get; private set; }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            manager.OnReplyItemsLoaded += OnReplyItemsLoaded;
            manager.OnReplyValue += OnReplyValue;
            manager.OnReplyError += OnReplyError;
            manager.OnReplyTimeout += OnReplyTimeout;

            switch (eventType)
            {
                case AsyncEventType.SaveData:
                    foreach (ICustomItem item in requestItems)
                        manager.TrySaveItem(item);
                    break;
                case AsyncEventType.RemoveData:
                    if (requestItems.Count == 1)
                        manager.TrySaveItem(requestItems[0]);
                    else
                        manager.TrySaveItems(requestItems);
                    break;
                default:
                    manager.LoadItems();
                    break;
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            manager.OnReplyItemsLoaded -= OnReplyItemsLoaded;
            manager.OnReplyValue -= OnReplyValue;
            manager.OnReplyError -= OnReplyError;
            manager.OnReplyTimeout -= OnReplyTimeout;
            base.OnFormClosed(e);
        }

        private bool IsRequestItem(ICustomItem item)
        {
            return item != null && requestItems.Exists(x => x.Id == item.Id);
        }

        private void OnReplyItemsLoaded(ICustomItemEntity entity)
        {
            if (eventType == AsyncEventType.LoadData || eventType == AsyncEventType.None)
                Finish(new SuccessResult(), DialogResult.OK);
        }

        private void OnReplyValue(ICustomItem item)
        {
            if (IsRequestItem(item))
                Finish(new SuccessResult(), DialogResult.OK);
        }

        private void OnReplyError(ICustomItem item, IReplyError error)
        {
            Finish(new ErrorResult(string.Format("{0}: {1}", ErrorText(), error == null ? "" : error.Text)), DialogResult.Cancel);
        }

        private void OnReplyTimeout(ICustomItem item)
        {
            Finish(new ErrorResult(string.Format(Resources.TimeoutWhen, ErrorText())), DialogResult.Cancel);
        }

        private string ErrorText()
        {
            switch (eventType)
            {
                case AsyncEventType.SaveData:
                    return Resources.ErrorWhenDataSaving;
                case AsyncEventType.RemoveData:
                    return Resources.ErrorWhenDataDeleting;
                default:
                    return Resources.ErrorWhenDataLoading;
            }
        }

        /// <summary>
        /// Answers come on the protocol's thread; the dialog closes on its own.
        /// </summary>
        private void Finish(object result, DialogResult dialogResult)
        {
            if (!IsHandleCreated)
                return;
            BeginInvoke(new Action(() =>
            {
                if (finished)
                    return;
                finished = true;
                ReplyResult = result;
                DialogResult = dialogResult;
            }));
        }
    }
}
