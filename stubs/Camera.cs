// Stands in for a webcam (a device): each frame shows a moving band and the time of day.
using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace MEdiaSpaceCore
{
    public class Camera
    {
        private Font font = new Font(FontFamily.GenericSansSerif, 10);

        public Bitmap Capture(Size size)
        {
            Bitmap frame = new Bitmap(size.Width, size.Height, PixelFormat.Format24bppRgb);
            DateTime now = DateTime.Now;
            using (Graphics g = Graphics.FromImage(frame))
            {
                g.Clear(Color.DarkSlateGray);
                int band = Math.Max(1, size.Width / 8);
                int x = (int)(now.TimeOfDay.TotalMilliseconds / 10 % (size.Width + band)) - band;
                g.FillRectangle(Brushes.SteelBlue, x, 0, band, size.Height);
                g.DrawString(now.ToString("HH:mm:ss.ff"), font, Brushes.White, 4, 4);
            }
            return frame;
        }
    }
}
