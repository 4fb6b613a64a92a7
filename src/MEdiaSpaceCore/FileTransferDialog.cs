/*
 * Shows the name and status of one file transfer and can close itself when the transfer ends.
 * Assigning Transfer subscribes to the transfer's events and starts it. The done flag covers a
 * transfer that finishes before the dialog is shown; in that case OnShown closes it. Closing
 * unsubscribes from the transfer.
 */
using System;
using System.Windows.Forms;

namespace MEdiaSpaceCore
{
    public partial class FileTransferDialog : Form
    {
        private bool closewhendone;
        private bool done = false;
        private FileTransfer transfer = null;

        public FileTransferDialog(bool closeWhenDone)
        {
            InitializeComponent();
            closewhendone = closeWhenDone;
        }

        public FileTransfer Transfer
        {
            get { return transfer; }
            set
            {
                transfer = value;
                lblFile.Text = transfer.FileName;
                transfer.StatusChanged += new TransferStatusHandler(transfer_StatusChanged);
                transfer.Finished += new TransferStatusHandler(transfer_Finished);
                transfer.Start();
            }
        }

        void transfer_StatusChanged(FileTransfer sender, string message)
        {
            lblStatus.Text = message;
        }

        void transfer_Finished(FileTransfer sender, string message)
        {
            // The "sent" message becomes "Sent."; any other message has its first letter
            // capitalized, so "aborted" becomes "Aborted".
            lblStatus.Text = message == "sent" ? "Sent." : Char.ToUpper(message[0]) + message.Substring(1);
            done = true;
            if (closewhendone && Visible) Close();
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (closewhendone && done) Close();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            if (transfer != null)
            {
                transfer.StatusChanged -= new TransferStatusHandler(transfer_StatusChanged);
                transfer.Finished -= new TransferStatusHandler(transfer_Finished);
            }
            base.OnFormClosed(e);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
