/*
 * Alternates a form's caption between its text and a starred copy on a half-second timer. A static
 * map keeps one flasher per form, so repeat calls reuse it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace MEdiaSpaceCore
{
    // Flashes a window's caption in managed code, as Win32's FlashWindowEx can't be had under Mono.
    public class FlashWindow
    {
        private static Dictionary<Form, FlashWindow> flashing = new Dictionary<Form, FlashWindow>();
        private Form form;
        private string caption;
        private int toggles;
        private Timer timer = new Timer();

        private FlashWindow(Form form)
        {
            this.form = form;
            caption = form.Text;
            timer.Interval = 500;
            timer.Tick += new EventHandler(timer_Tick);
        }

        public static void Flash(Form form, uint count)
        {
            FlashWindow flash;
            if (!flashing.TryGetValue(form, out flash))
                flashing[form] = flash = new FlashWindow(form);
            // Each flash takes two toggles and ends on the plain caption. Count 3 gives 6 toggles;
            // ticks 5, 3 and 1 show the stars, and each flash lasts one second.
            flash.toggles = (int)count * 2;
            flash.timer.Start();
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            toggles--;
            form.Text = toggles % 2 == 1 ? "*** " + caption + " ***" : caption;
            if (toggles <= 0)
            {
                timer.Stop();
                // Removing the entry lets a later Flash capture the caption as it is then.
                flashing.Remove(form);
            }
        }
    }
}
