/*
 * Shows a borderless, maximized black window after a fixed delay and hides it again on a click or
 * key press. The delay timer runs only while IsActive is set. Each teardown restarts the timer,
 * and each tick stops it, so the window appears once per countdown.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MEdiaSpaceCore
{
    public class ScreenSaver : Form
    {
        private Timer idletimer = new Timer();
        private bool active = false;

        public ScreenSaver()
        {
            BackColor = Color.Black;
            FormBorderStyle = FormBorderStyle.None;
            WindowState = FormWindowState.Maximized;
            ShowInTaskbar = false;
            // 300000 ms is five minutes.
            idletimer.Interval = 300000;
            idletimer.Tick += new EventHandler(idletimer_Tick);
            Click += new EventHandler(ScreenSaver_Click);
            KeyDown += new KeyEventHandler(ScreenSaver_KeyDown);
        }

        public bool IsActive
        {
            set
            {
                active = value;
                idletimer.Enabled = value;
            }
        }

        public void TearDown()
        {
            Hide();
            idletimer.Stop();
            // Stopping and then re-enabling restarts the five-minute countdown from now, but only
            // if IsActive was last set to true.
            idletimer.Enabled = active;
        }

        private void idletimer_Tick(object sender, EventArgs e)
        {
            idletimer.Stop();
            Show();
        }

        private void ScreenSaver_Click(object sender, EventArgs e)
        {
            TearDown();
        }

        private void ScreenSaver_KeyDown(object sender, KeyEventArgs e)
        {
            TearDown();
        }
    }
}
