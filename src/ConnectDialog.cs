/*
 * Lets the user choose the local address and port for the office server. The address box lists
 * every address the host name resolves to, plus loopback. It starts at the saved address or the
 * first listed one. OK closes the dialog only when the text parses as an IP address, so SelectedIP
 * can be read afterwards without throwing.
 */
using System;
using System.Net;
using System.Windows.Forms;
using MEdiaSpaceOffice.Properties;

namespace MEdiaSpaceOffice
{
    public partial class ConnectDialog : Form
    {
        public ConnectDialog()
        {
            InitializeComponent();
            foreach (IPAddress address in Dns.GetHostEntry(Dns.GetHostName()).AddressList)
                cbAddress.Items.Add(address.ToString());
            cbAddress.Items.Add(IPAddress.Loopback.ToString());
            // Loopback is always added above, so Items[0] exists even when the host name resolves
            // to no addresses.
            cbAddress.Text = Settings.Default.OfficeIP != String.Empty ? Settings.Default.OfficeIP : cbAddress.Items[0].ToString();
            nudPort.Value = Settings.Default.OfficePort;
        }

        public IPAddress SelectedIP
        {
            get { return IPAddress.Parse(cbAddress.Text); }
        }

        public int SelectedPort
        {
            get { return (int)nudPort.Value; }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            IPAddress address;
            if (IPAddress.TryParse(cbAddress.Text, out address))
                DialogResult = DialogResult.OK;
            else
                MessageBox.Show("\"" + cbAddress.Text + "\" is not an IP address.", "Start Server", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }
}
