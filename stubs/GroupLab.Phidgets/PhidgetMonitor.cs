// Stands in for the Phidgets library's board monitor window.
using System;
using System.Windows.Forms;

namespace GroupLab.Phidgets
{
    public class PhidgetMonitor : Form
    {
        private InterfaceKit kit;
        private ListView lvports = new ListView();

        public PhidgetMonitor(InterfaceKit kit)
        {
            this.kit = kit;
            lvports.Dock = DockStyle.Fill;
            lvports.View = View.Details;
            lvports.Columns.Add("Port", 120);
            lvports.Columns.Add("Value", 120);
            foreach (string name in new string[] { "Input ", "Output ", "Sensor " })
                for (int i = 0; i < 8; i++)
                    lvports.Items.Add(name + i).SubItems.Add("");
            Controls.Add(lvports);
            ClientSize = new System.Drawing.Size(260, 460);
            Text = "Phidgets Monitor";
        }

        protected override void OnLoad(EventArgs e)
        {
            kit.InputChange += new BitStateChangeEventHandler(kit_Changed);
            kit.OutputChange += new BitStateChangeEventHandler(kit_Changed);
            kit.SensorChange += new IndexSensorChangeEventHandler(kit_Changed);
            ShowPorts();
            base.OnLoad(e);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            kit.InputChange -= new BitStateChangeEventHandler(kit_Changed);
            kit.OutputChange -= new BitStateChangeEventHandler(kit_Changed);
            kit.SensorChange -= new IndexSensorChangeEventHandler(kit_Changed);
            base.OnFormClosed(e);
        }

        private void kit_Changed(object sender, EventArgs e)
        {
            if (InvokeRequired)
                BeginInvoke(new MethodInvoker(ShowPorts));
            else
                ShowPorts();
        }

        private void ShowPorts()
        {
            for (int i = 0; i < 8; i++)
            {
                lvports.Items[i].SubItems[1].Text = kit.Inputs[i].State.ToString();
                lvports.Items[8 + i].SubItems[1].Text = kit.Outputs[i].State.ToString();
                lvports.Items[16 + i].SubItems[1].Text = kit.Sensors[i].Value.ToString();
            }
        }
    }
}
