/*
 * Captures local camera frames, sends encoded copies through the connection, and decodes frames
 * arriving from the other side. Two timers run independently: the capture timer keeps only the
 * newest frame, and the transmit timer encodes that frame as PNG or JPEG and writes it under
 * "/office/video". Neither timer runs until StartVideo or StartTransmitting is called. Remote
 * frames arrive through the connection's entry changes.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using GroupLab.Networking;

namespace MEdiaSpaceCore
{
    public class VideoManager
    {
        private OfficeConnection conn;
        private Camera camera = new Camera();
        private Timer capturetimer = new Timer();
        private Timer transmittimer = new Timer();
        private ImageCodecInfo jpeg = null;
        private Bitmap newest = null;
        private Size size;
        private int compression;
        private string protocol;

        public event FrameReceivedHandler LocalFrameReceived;
        public event FrameReceivedHandler FrameTransmitted;
        public event FrameReceivedHandler RemoteFrameReceived;

        public VideoManager(OfficeConnection conn, Size size, int captureRate, int compression)
        {
            this.conn = conn;
            this.size = size;
            this.compression = compression;
            protocol = conn.OfficeProtocol;
            // Keeps the last JPEG encoder found; jpeg stays null if none exists, which matters
            // only when the protocol is not "png".
            foreach (ImageCodecInfo codec in ImageCodecInfo.GetImageEncoders())
                if (codec.FormatID == ImageFormat.Jpeg.Guid)
                    jpeg = codec;
            capturetimer.Tick += new EventHandler(capturetimer_Tick);
            transmittimer.Tick += new EventHandler(transmittimer_Tick);
            SetCaptureRate(captureRate);
            // Transmission starts at the connection's slow rate; callers change it with
            // SetTransmitRate.
            SetTransmitRate(conn.OfficeFrameRateSlow);
            conn.EntryChanged += new EntryChangedHandler(conn_EntryChanged);
        }

        #region Control
        public void StartVideo() { capturetimer.Start(); }
        public void StopVideo() { capturetimer.Stop(); }
        public void StartTransmitting() { transmittimer.Start(); }
        public void StopTransmitting() { transmittimer.Stop(); }
        public void SetFrameSize(Size size) { this.size = size; }
        public void SetCaptureRate(int rate) { capturetimer.Interval = Interval(rate); }
        public void SetCompression(int compression) { this.compression = compression; }
        public void SetProtocol(string protocol) { this.protocol = protocol; }

        public void SetTransmitRate(double rate)
        {
            SetTransmitRate(rate, false);
        }

        public void SetTransmitRate(double rate, bool now)
        {
            int interval = Interval(rate);
            if (transmittimer.Interval != interval) // setting it restarts the timer
                transmittimer.Interval = interval;
            // With now set, the current frame goes out at once instead of waiting for the next
            // tick.
            if (now && newest != null)
                Transmit();
        }

        private static int Interval(double rate)
        {
            // Converts frames per second to milliseconds with a floor of 1: rate 10 gives 100 ms,
            // 0.2 gives 5000 ms, and 2000 gives 0, which is raised to 1.
            return Math.Max(1, (int)(1000 / rate));
        }
        #endregion

        #region Frames
        private void capturetimer_Tick(object sender, EventArgs e)
        {
            // Each capture replaces newest, so frames captured between transmit ticks are never
            // sent. The same Bitmap goes to LocalFrameReceived and later to Transmit.
            newest = camera.Capture(size);
            if (LocalFrameReceived != null) LocalFrameReceived(this, newest);
        }

        private void transmittimer_Tick(object sender, EventArgs e)
        {
            if (newest != null)
                Transmit();
        }

        private void Transmit()
        {
            Bitmap frame = newest;
            MemoryStream stream = new MemoryStream();
            // Any protocol other than "png" is sent as JPEG, with compression passed as the
            // encoder's quality.
            if (protocol == "png")
                frame.Save(stream, ImageFormat.Png);
            else
            {
                EncoderParameters parameters = new EncoderParameters(1);
                parameters.Param[0] = new EncoderParameter(Encoder.Quality, (long)compression);
                frame.Save(stream, jpeg, parameters);
            }
            // The encoded bytes replace the previous video entry, while FrameTransmitted hands
            // listeners the unencoded frame.
            conn["/office/video"] = stream.ToArray();
            if (FrameTransmitted != null) FrameTransmitted(this, frame);
        }

        private void conn_EntryChanged(object sender, string key, object value)
        {
            if (key == "/home/video" && value is byte[])
            {
                // the bitmap keeps reading its stream, so the stream stays open
                Bitmap frame = new Bitmap(new MemoryStream((byte[])value));
                if (RemoteFrameReceived != null) RemoteFrameReceived(this, frame);
            }
        }
        #endregion
    }
}
