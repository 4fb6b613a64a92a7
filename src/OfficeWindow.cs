/*
 * The office end of the media space. The constructor subscribes to OfficeConnection events, opens
 * the SkypeManager for calls and the Phidgets InterfaceKit for the door, doorbell and motion
 * sensor. Load then creates the VideoManager and repeats the connect dialog until the connection
 * is up. Handlers that may run off the UI thread change controls by member name through
 * ThreadSafeCall. Calls, peeks and motion each raise the video transmit rate to fast, and each
 * only drops it back to slow when none of the others still needs it. One SoundPlayer slot and one
 * transfer-dialog slot are shared by several handlers.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Media;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using GroupLab.Networking;
using GroupLab.Phidgets;
using MEdiaSpaceCore;
using MEdiaSpaceOffice.Properties;

namespace MEdiaSpaceOffice
{
    public partial class OfficeWindow : Form
    {
        /// <summary>
        /// Worked number: gccount counts 1..1001, and on the 1001st remote frame the test 1001 &gt;
        /// 1000 passes, so GC.Collect runs once every 1001 frames.
        /// </summary>
        private const int GC_MAX = 1000;    // the maximum number of frames to process before collecting garbage

        private OfficeConnection conn = null;
        /// <summary>
        /// Stays null until OfficeWindow_Load creates it, so handlers that use it assume Load has
        /// already run.
        /// </summary>
        private VideoManager video = null;
        private SkypeManager audio = null;
        /// <summary>
        /// At most one transfer dialog at a time; while this is non-null, both incoming requests
        /// and the send button are turned away.
        /// </summary>
        private FileTransferDialog frmTransfer = null;
        private InterfaceKit ifkit = null;
        private ScreenSaver ssaver = new ScreenSaver();
        /// <summary>
        /// Last mouse position in pnlVideo client coordinates during a drag of the preview box.
        /// </summary>
        private Point dragstart = new Point();
        /// <summary>
        /// Cleared by pbOutgoing_MouseMove when the left button is no longer held, since no MouseUp
        /// handler is wired.
        /// </summary>
        private Boolean isdragging = false;
        private int gccount = 0;
        /// <summary>
        /// Int32.MinValue means no motion reading has been seen yet; MotionChanged replaces it with
        /// the first reading.
        /// </summary>
        private int lastmotionvalue = Int32.MinValue;
        /// <summary>
        /// Shared by the message, doorbell and call alerts; each stops and disposes the previous
        /// player before starting a new one, so only one sound plays at once.
        /// </summary>
        private SoundPlayer sound = null;

        public OfficeWindow()
        {
            InitializeComponent();
            // The not-connected image stays until remote frames arrive; conn_HomeDisconnected puts
            // it back.
            pbIncoming.Image = MEdiaSpaceOffice.Properties.Resources.notconnected;

            // CONNECT TO MEDIA SPACE CONNECTION
            conn = new OfficeConnection(this);
            conn.StateUpdated += new StateUpdatedHandler(conn_StateUpdated);
            conn.Connected += new EventHandler(conn_Connected);
            conn.ChatUpdated += new ChatUpdatedHandler(conn_ChatUpdated);
            conn.HomeSkypeUserUpdated += new SkypeUserUpdatedHandler(conn_HomeSkypeUserUpdated);
            conn.FileTransferRequested += new FileTransferRequestedHandler(conn_FileTransferRequested);
            conn.HomeConnected += new EventHandler(conn_HomeConnected);
            conn.HomeDisconnected += new EventHandler(conn_HomeDisconnected);
            conn.DoorTriggered += new TriggerHandler(conn_DoorTriggered);
            conn.OfficeDoorbellTriggered += new TriggerHandler(conn_DoorbellTriggered);
            conn.PhoneLocked += new PhoneLockedHandler(conn_PhoneLocked);
            conn.PeekStarted += new EventHandler(conn_PeekStarted);
            conn.PeekStopped += new EventHandler(conn_PeekStopped);
            // Door control is reported unavailable until ifkit_Attach reports the board's real
            // attached state.
            conn.SetDoorAvailable(false); // SHOULD BE CHANGED UPON CONNECTION TO PHIDGET BOARD

            // CONNECT TO AUDIO
            audio = new SkypeManager(null);
            // Publishes the local Skype account through the connection.
            conn.OfficeSkypeUsername = audio.CurrentUsername;
            audio.CallIncoming += new SkypeManager.CallIncomingHandler(audio_CallIncoming);
            audio.CallConnected += new SkypeManager.CallConnectedHandler(audio_CallConnected);
            audio.CallingAvailable += new SkypeManager.CallingAvailableHandler(audio_CallingAvailable);
            // When Skype is unavailable, the phone button stays disabled, because every place that
            // enables it through Skype checks audio.IsAvailable.
            if (!audio.IsAvailable)
            {
                MessageBox.Show("MEdiaSpace was unable to connect with Skype.  This may be because Skype is not installed, or otherwise unavailable.\n\nCalling functionality will be disabled for this session.", "Skype Unavailable", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            // CONNECT TO PHIDGETS
            ifkit = new InterfaceKit();
            ifkit.AutoAttach = true;
            // Unless InterfaceKitFirst is set, only the board with the configured serial number is
            // accepted.
            if (!Properties.Settings.Default.InterfaceKitFirst)
                ifkit.FilterSerialNumbers.Add(Properties.Settings.Default.InterfaceKitSerial);
            ifkit.Attach += new EventHandler(ifkit_Attach);
            // Detach uses the same handler as Attach; it reads the sender's Attached flag, so both
            // events report the current state.
            ifkit.Detach += new EventHandler(ifkit_Attach);
            ifkit.InputChange += new BitStateChangeEventHandler(ifkit_InputChange);
            ifkit.SensorChange += new IndexSensorChangeEventHandler(ifkit_SensorChange);
        }

        private void OfficeWindow_Load(object sender, EventArgs e)
        {
            // Capture size, rate and compression come from the shared connection state;
            // StateUpdatedHandler applies later changes to them.
            video = new VideoManager(conn, conn.OfficeCaptureSize, conn.OfficeCaptureRate, conn.OfficeCompression);
            video.FrameTransmitted += new FrameReceivedHandler(video_FrameTransmitted);
            video.LocalFrameReceived += new FrameReceivedHandler(video_LocalFrameReceived);
            video.RemoteFrameReceived += new FrameReceivedHandler(video_RemoteFrameReceived);
            // A failed Connect shows the dialog again. Cancelling it exits the application and
            // returns before video starts.
            while (!conn.IsConnected)
            {
                ConnectDialog dlg = new ConnectDialog();
                if (dlg.ShowDialog() != DialogResult.OK)
                {
                    Application.Exit();
                    return;
                }
                else
                {
                    // Settings are saved and transmission starts only after a successful connect.
                    if (conn.Connect(dlg.SelectedIP.ToString(), dlg.SelectedPort))
                    {
                        SaveConnectionSettings(dlg.SelectedIP.ToString(), dlg.SelectedPort);
                        video.StartTransmitting();
                    }
                }
            }
            // Seeds DoorStatus from the board's current input; later changes arrive through
            // ifkit_InputChange.
            if (ifkit.Attached)
                conn.DoorStatus = ifkit.Inputs[Properties.Settings.Default.DoorStatusPort].State;
            video.StartVideo();
        }

        #region Misc
        /// <summary>
        /// Runs on the UI thread a public method named member with parameters, or sets a public
        /// property of that name to parameters[0]. Off the UI thread it re-posts itself with
        /// BeginInvoke, so the caller does not wait. Methods win over properties, and an unknown
        /// name does nothing. Because Type.GetMethod and GetProperty see only public members,
        /// targets such as AddSystemMessage and StateUpdatedHandler must stay public.
        /// </summary>
        protected void ThreadSafeCall(Control control, String member, object[] parameters)
        {
            if (control == null)
                return;

            if (control.InvokeRequired)
            {
                ThreadSafeControlCallDelegate dlg = new ThreadSafeControlCallDelegate(ThreadSafeCall);
                this.BeginInvoke(dlg, new object[] { control, member, parameters });
            }
            else
            {
                MethodInfo m = control.GetType().GetMethod(member);
                if (m != null)
                    m.Invoke(control, parameters);
                else
                {
                    PropertyInfo p = control.GetType().GetProperty(member);
                    if (p != null)
                        p.SetValue(control, parameters[0], null);
                }
            }
        }

        /// <summary>
        /// Overload resolution sends controls to the Control overload, so this one gets the other
        /// components used here, such as timers and ToolStrip items. It always posts with
        /// BeginInvoke, even when already on the UI thread, so the change happens later rather than
        /// at once.
        /// </summary>
        protected void ThreadSafeCall(Component control, string member, object[] parameters)
        {
            ThreadSafeComponentCallDelegate dlg = new ThreadSafeComponentCallDelegate(ThreadSafeComponentCall);
            this.BeginInvoke(dlg, new object[] { control, member, parameters });
        }

        /// <summary>
        /// Same method-then-property lookup as the Control overload, but with no null check on
        /// control.
        /// </summary>
        protected void ThreadSafeComponentCall(Component control, String member, object[] parameters)
        {
            MethodInfo m = control.GetType().GetMethod(member);
            if (m != null)
                m.Invoke(control, parameters);
            else
            {
                PropertyInfo p = control.GetType().GetProperty(member);
                if (p != null)
                    p.SetValue(control, parameters[0], null);
            }
        }

        /// <summary>
        /// Stores the address that last connected in the persisted user settings.
        /// </summary>
        public void SaveConnectionSettings(String ip, int port)
        {
            Properties.Settings.Default.OfficeIP = ip;
            Properties.Settings.Default.OfficePort = port;
            Properties.Settings.Default.Save();
        }
        #endregion

        #region Chat
        /// <summary>
        /// Setting SelectionColor and SelectionFont before AppendText gives the appended text that
        /// formatting, e.g. a bold "[3:05 PM]: Client connected.".
        /// </summary>
        public void AddSystemMessage(String message)
        {
            txtChatOutput.SelectionColor = Color.Black;
            txtChatOutput.SelectionFont = new Font(txtChatOutput.Font, FontStyle.Bold);
            txtChatOutput.AppendText("[" + DateTime.Now.ToString("h:mm tt") + "]: " + message + "\n");
            txtChatOutput.ScrollToCaret();
        }

        /// <summary>
        /// The sender decides the colour: "office" is blue, "home" is purple, and any other name is
        /// red.
        /// </summary>
        private void AddChatMessage(String sender, String message)
        {
            if (sender.Equals("office")) txtChatOutput.SelectionColor = Color.Blue;
            else if (sender.Equals("home")) txtChatOutput.SelectionColor = Color.Purple;
            else txtChatOutput.SelectionColor = Color.Red;

            // An empty sender prints only the message, with no name or time header.
            if (sender != String.Empty)
            {
                txtChatOutput.SelectionFont = new Font(txtChatOutput.Font, FontStyle.Bold);
                // Capitalises the first letter, so "home" becomes "Home [3:05 PM]: ", and the
                // message follows in regular weight.
                txtChatOutput.AppendText(sender.Substring(0,1).ToUpper() + sender.Substring(1,sender.Length-1) + " [" +
                    DateTime.Now.ToString("h:mm tt") + "]: ");
                txtChatOutput.SelectionFont = new Font(txtChatOutput.Font, FontStyle.Regular);
            }
            txtChatOutput.AppendText(message + "\n");
            txtChatOutput.ScrollToCaret();

            // Only messages from home raise the sound, flash and focus alerts chosen in the
            // settings.
            if (sender.Equals("home"))
            {
                if (Settings.Default.MessageSound)
                {
                    if (sound != null)
                    {
                        sound.Stop();
                        sound.Dispose();
                        sound = null;
                    }
                    // If the sound file is missing, nothing plays, but any earlier sound has
                    // already been stopped.
                    if (File.Exists(Settings.Default.MessageSoundFile))
                    {
                        sound = new SoundPlayer(Settings.Default.MessageSoundFile);
                        sound.Play();
                    }
                }
                if (Settings.Default.MessageFlash)
                {
                    FlashWindow.Flash(this, (uint)Settings.Default.MessageFlashCount);
                }
                if (Settings.Default.MessageFocus)
                {
                    if (WindowState == FormWindowState.Minimized)
                        WindowState = FormWindowState.Normal;
                    this.BringToFront();
                    // Switching TopMost on and then off raises the window above others without
                    // leaving it always on top.
                    TopMost = true;
                    TopMost = false;
                    this.Focus();
                }
            }
        }
        #endregion

        #region Event Handlers
        #region Connection
        void conn_Connected(object sender, EventArgs e)
        {
            ssaver.IsActive = true;
            AddSystemMessage("Server started.");
            string hostname = Dns.GetHostName();
            string status = hostname + " (";
            IPHostEntry ipentry = Dns.GetHostEntry(hostname);
            foreach (IPAddress address in ipentry.AddressList)
                status = status + address.ToString() + ", ";
            status = status.TrimEnd(',', ' ');
            lblStatus.Text = status + ")";
        }

        void conn_HomeSkypeUserUpdated(string username)
        {
            audio.TargetUsername = username;
            // The phone is enabled only when a home Skype user is known and Skype is available.
            ThreadSafeCall(btnPhone, "Enabled", new object[] { (audio.TargetUsername != null && audio.IsAvailable) });
        }

        void conn_FileTransferRequested(String path)
        {
            // A second request while a dialog is open is cancelled with a reason sent back to the
            // sender.
            if (frmTransfer != null)
            {
                conn.CancelTransferRequest(path, "Receiver not ready for more files.");
            }
            else
            {
                ThreadSafeCall(btnDocument, "Enabled", new object[] { false });
                frmTransfer = new FileTransferDialog(false);
                // Incoming files are received into the configured FileTransferFolder.
                frmTransfer.Transfer = new FileTransfer(conn, path, new DirectoryInfo(Settings.Default.FileTransferFolder));
                frmTransfer.FormClosed += new FormClosedEventHandler(frmTransfer_FormClosed);
                frmTransfer.Show();
            }
        }

        void conn_HomeConnected(object sender, EventArgs e)
        {
            // The screen saver is turned off and torn down while a client is present;
            // conn_HomeDisconnected turns it back on.
            ThreadSafeCall(ssaver, "IsActive", new object[] { false });
            ThreadSafeCall(ssaver, "TearDown", new object[0]);
            ThreadSafeCall(this, "AddSystemMessage", new object[] { "Client connected." });
            video.SetTransmitRate(conn.OfficeFrameRateSlow, true);

            // Phone availability also depends on Skype; the other controls are simply enabled.
            ThreadSafeCall(btnPhone, "Enabled", new object[] { audio.IsAvailable });
            ThreadSafeCall(btnDocument, "Enabled", new object[] { true });
            ThreadSafeCall(btnDoorbell, "Enabled", new object[] { true });
            ThreadSafeCall(txtChatOutput, "Enabled", new object[] { true });
            ThreadSafeCall(txtChatInput, "Enabled", new object[] { true });
        }

        void conn_HomeDisconnected(object sender, EventArgs e)
        {
            ThreadSafeCall(ssaver, "IsActive", new object[] { true });
            ThreadSafeCall(this, "AddSystemMessage", new object[] { "Client disconnected." });
            // Drops back to the slow frame rate once no client is watching.
            video.SetTransmitRate(conn.OfficeFrameRateSlow);

            ThreadSafeCall(pbIncoming, "Image", new object[] { MEdiaSpaceOffice.Properties.Resources.notconnected });
            ThreadSafeCall(btnPhone, "Enabled", new object[] { false });
            ThreadSafeCall(btnDocument, "Enabled", new object[] { false });
            ThreadSafeCall(btnDoorbell, "Enabled", new object[] { false });
            ThreadSafeCall(txtChatOutput, "Enabled", new object[] { false });
            ThreadSafeCall(txtChatInput, "Enabled", new object[] { false });
        }

        void conn_DoorTriggered(bool istriggered)
        {
            // Pulses the door motor output. DoorMotorDelay is in seconds, e.g. 1.5 becomes 1500
            // ms, and Thread.Sleep blocks the calling thread for that long. Nothing happens
            // without a board attached.
            if (istriggered && ifkit.Attached)
            {
                ifkit.Outputs[Settings.Default.DoorMotorPort].State = true;
                Thread.Sleep((int)(Properties.Settings.Default.DoorMotorDelay * 1000f));
                ifkit.Outputs[Settings.Default.DoorMotorPort].State = false;
            }
        }

        /// <summary>
        /// Plays the local doorbell alert when home rings; a false trigger is ignored.
        /// </summary>
        void conn_DoorbellTriggered(bool istriggered)
        {
            if (!istriggered) return;
            if (Settings.Default.DoorbellSound)
            {
                if (sound != null)
                {
                    sound.Stop();
                    sound.Dispose();
                    sound = null;
                }
                if (File.Exists(Settings.Default.DoorbellSoundFile))
                {
                    sound = new SoundPlayer(Settings.Default.DoorbellSoundFile);
                    sound.Play();
                }
            }
            if (Settings.Default.DoorbellFlash)
            {
                FlashWindow.Flash(this, (uint)Settings.Default.DoorbellFlashCount);
            }
            if (Settings.Default.DoorbellFocus)
            {
                if (WindowState == FormWindowState.Minimized)
                    WindowState = FormWindowState.Normal;
                this.BringToFront();
                TopMost = true;
                TopMost = false;
                this.Focus();
            }
        }

        void conn_StateUpdated(object sender, String settingkey)
        {
            // Reaches StateUpdatedHandler by name through reflection, so renaming it or making it
            // non-public would silently stop settings updates.
            ThreadSafeCall(this, "StateUpdatedHandler", new object[] { sender, settingkey });
        }

        void conn_ChatUpdated(string sender, string message)
        {
            // Skips the echo of our own messages, which chatInputBox_KeyDown has already shown
            // locally; the comparison ignores case.
            if (sender.ToLower().Equals("office")) return;
            // Uses a synchronous Invoke, so the connection's thread waits until the message is
            // shown.
            this.Invoke(new ChatUpdatedHandler(AddChatMessage), new object[] { sender, message });
        }

        void chatInputBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Whitespace-only input is not sent, but the text that is sent keeps its untrimmed
            // form.
            if (e.KeyCode == Keys.Return && txtChatInput.Text.Trim() != String.Empty)
            {
                AddChatMessage("office", txtChatInput.Text);
                conn.SendChatMessage(txtChatInput.Text);
                txtChatInput.Text = "";
                e.Handled = true;
                // Stops the Enter key press from going on to the text box.
                e.SuppressKeyPress = true;
            }
        }
        #endregion

        #region Video
        /// <summary>
        /// Without a client, the preview shows raw camera frames. With a client,
        /// video_FrameTransmitted feeds it instead, so only one source fills it at a time.
        /// </summary>
        void video_LocalFrameReceived(object sender, Bitmap frame)
        {
            if (!conn.IsClientConnected)
                pbOutgoing.Image = frame;
        }

        void video_FrameTransmitted(object sender, Bitmap frame)
        {
            if (conn.IsClientConnected)
                pbOutgoing.Image = frame;
        }

        void video_RemoteFrameReceived(object sender, Bitmap frame)
        {
            pbIncoming.Image = frame;
            gccount++;
            if (gccount > GC_MAX)
            {
                gccount = 0;
                GC.Collect();
            }
        }

        /// <summary>
        /// Peek requests are ignored during a call. OfficePeekDuration is in seconds, e.g. 5
        /// becomes an interval of 5000 ms, before the timeout timer is started.
        /// </summary>
        void conn_PeekStarted(object sender, EventArgs e)
        {
            if (!audio.IsTalking)
            {
                ThreadSafeCall(lblPeeking, "Visible", new object[] { true });
                video.SetTransmitRate(conn.OfficeFrameRateFast);
                tmrPeekTimeout.Interval = conn.OfficePeekDuration * 1000;
                ThreadSafeCall(tmrPeekTimeout, "Start", new object[0]);
            }
        }

        void conn_PeekStopped(object sender, EventArgs e)
        {
            ThreadSafeCall(tmrPeekTimeout, "Stop", new object[0]);
            // The slow rate is restored only if neither a call nor a motion trigger still needs
            // the fast rate.
            if (!audio.IsTalking && !tmrMotionTimeout.Enabled)
            {
                video.SetTransmitRate(conn.OfficeFrameRateSlow);
            }
            ThreadSafeCall(lblPeeking, "Visible", new object[] { false });
        }
        #endregion

        #region Audio
        void audio_CallIncoming()
        {
            // The earlier sound is stopped only when the call sound file exists; otherwise the
            // earlier sound keeps playing.
            if (File.Exists(Settings.Default.CallSoundFile))
            {
                if (sound != null)
                {
                    sound.Stop();
                    sound.Dispose();
                    sound = null;
                }
                sound = new SoundPlayer(Settings.Default.CallSoundFile);
                sound.Play();
            }
        }

        /// <summary>
        /// Changes the phone icon and frame rate to match the call state, then releases the office
        /// phone lock in both cases.
        /// </summary>
        void audio_CallConnected(bool talking)
        {
            if (talking)
            {
                btnPhone.Image = MEdiaSpaceOffice.Properties.Resources.hangup_xlarge;
                video.SetTransmitRate(conn.OfficeFrameRateFast);
            }
            else
            {
                btnPhone.Image = MEdiaSpaceOffice.Properties.Resources.call_xlarge;
                video.SetTransmitRate(conn.OfficeFrameRateSlow);
            }
            conn.LockPhone("office", false);
        }

        void audio_CallingAvailable(bool available)
        {
            // Enabled only when Skype is available and it reports that calling is possible.
            ThreadSafeCall(btnPhone, "Enabled", new object[] { (audio.IsAvailable && available) });
        }
        #endregion

        #region Peripherals
        /// <summary>
        /// Second half of a call start: btnPhone_Click asks for the office lock, and once the
        /// connection reports it held, the call begins here. If starting fails, the lock is
        /// released. A lock held by home disables our phone button, and its release enables the
        /// button again.
        /// </summary>
        void conn_PhoneLocked(string user, bool locked)
        {
            if (user.Equals("office") && locked)
            {
                try
                {
                    audio.StartCall();
                }
                catch (Exception e)
                {
                    conn.LockPhone("office", false);
                    MessageBox.Show("Could not initiate call: " + e.Message, "Call Failed", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            else if (user.Equals("home"))
            {
                if (locked)
                {
                    ThreadSafeCall(btnPhone, "Enabled", new object[] { false });
                }
                else
                {
                    ThreadSafeCall(btnPhone, "Enabled", new object[] { true });
                }
            }
        }
        #endregion

        #region Phidgets
        void ifkit_Attach(object sender, EventArgs e)
        {
            conn.SetDoorAvailable((sender as InterfaceKit).Attached);           
        }

        void ifkit_InputChange(object sender, BitStateChangeEventArgs e)
        {
            // A press on the doorbell input rings home and may echo the doorbell sound locally;
            // releases are ignored. If both settings name the same port, the doorbell branch wins.
            if (e.Index == Settings.Default.DoorbellPort)
            {
                if (e.State) // pressed
                {
                    conn.RingHomeDoorbell();
                    if (Settings.Default.DoorbellEcho && Settings.Default.DoorbellSound)
                    {
                        if (sound != null)
                        {
                            sound.Stop();
                            sound.Dispose();
                            sound = null;
                        }
                        if (File.Exists(Settings.Default.DoorbellSoundFile))
                        {
                            sound = new SoundPlayer(Settings.Default.DoorbellSoundFile);
                            sound.Play();
                        }
                    }
                }
            }
            else if (e.Index == Settings.Default.DoorStatusPort)
            {
                // The door-status input is mirrored straight into the shared connection state.
                conn.DoorStatus = e.State;
            }
        }

        void ifkit_SensorChange(object sender, IndexSensorChangeEventArgs e)
        {
            // Readings from every sensor except the configured motion port are dropped.
            if (e.Index == Settings.Default.MotionSensorPort)
            {
                MotionChanged(e.Value);
            }
        }

        private void MotionChanged(int value)
        {
            // The bar shows the inverse of the reading against its Maximum of 1000, e.g. a reading
            // of 300 fills it to 700. It updates even during a call.
            ThreadSafeCall(pbMotionTrigger, "Value", new object[] { 1000 - value });
            if (audio.IsTalking) return;

            // The first reading seeds the last value, so it gives a difference of 0 and cannot
            // trigger.
            if (lastmotionvalue == Int32.MinValue) lastmotionvalue = value;

            // A jump larger than the threshold counts as motion, e.g. threshold 50, last 400, new
            // 460 gives 60 and triggers. Motion is only acted on while a client is connected.
            if (conn.IsClientConnected && Math.Abs(lastmotionvalue - value) > conn.OfficeMotionThreshold)
            {
                if (!conn.IsMotionTriggered)
                {
                    if (tmrMotionTimeout.Enabled) tmrMotionTimeout.Stop();
                    conn.MotionTrigger(true);
                    ThreadSafeCall(lblMotionTrigger, "Visible", new object[] { true });
                    video.SetTransmitRate(conn.OfficeFrameRateFast);
                }
                // Every qualifying jump restarts the timeout, so the trigger lasts until
                // OfficeMotionTriggerTimeout seconds pass without a large change, e.g. 10 becomes
                // 10000 ms.
                ThreadSafeCall(tmrMotionTimeout, "Stop", new object[0]);
                ThreadSafeCall(tmrMotionTimeout, "Interval", new object[] { conn.OfficeMotionTriggerTimeout * 1000 });
                ThreadSafeCall(tmrMotionTimeout, "Start", new object[0]);
            }
            else if (conn.IsMotionTriggered && !tmrMotionTimeout.Enabled)
            {
                ThreadSafeCall(tmrMotionTimeout, "Start", new object[0]);
            }
            // Each reading is compared with the one just before it, not with a fixed baseline.
            lastmotionvalue = value;
        }
        #endregion

        #region Buttons
        private void btnPhone_Click(object sender, EventArgs e)
        {
            // Any running peek is ended before the call state changes.
            if (conn.IsPeeking) conn.TriggerPeek(false);

            // When a call is in progress, or no home user is known, the button hangs up and
            // releases the lock. Otherwise it only asks for the lock, and conn_PhoneLocked starts
            // the call.
            if (audio.IsTalking || audio.TargetUsername == null)
            {
                audio.StopCall();
                conn.LockPhone("office", false);
            }
            else
            {
                conn.LockPhone("office", true);
            }
        }

        private void btnDocument_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Title = "Send file...";
            // The file picker opens in the user's Documents folder.
            ofd.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                if (frmTransfer != null)
                {
                    MessageBox.Show("Cannot start a new file transfer because the file transfer window is in use.", "File Transfer", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    btnDocument.Enabled = false;
                    frmTransfer = new FileTransferDialog(false);
                    // Outgoing files are sent under the "/filetransfer/" path of the connection.
                    frmTransfer.Transfer = new FileTransfer(conn, "/filetransfer/", new FileInfo(ofd.FileName));
                    frmTransfer.FormClosed += new FormClosedEventHandler(frmTransfer_FormClosed);
                    frmTransfer.Show();
                }
            }
        }

        /// <summary>
        /// Frees the transfer slot for the next transfer. The send button comes back only if a
        /// client is still connected.
        /// </summary>
        private void frmTransfer_FormClosed(object sender, FormClosedEventArgs e)
        {
            frmTransfer.Dispose();
            frmTransfer = null;
            ThreadSafeCall(btnDocument, "Enabled", new object[] { conn.IsClientConnected });
        }

        private void btnConfig_Click(object sender, EventArgs e)
        {
            ControlPanel cPanel = new ControlPanel(conn);
            cPanel.ShowDialog();
            cPanel = null;
        }
        #endregion
        #region Timers
        /// <summary>
        /// Ends the motion trigger. The slow rate returns only if no call or peek still needs the
        /// fast rate.
        /// </summary>
        private void tmrMotionTimeout_Tick(object sender, EventArgs e)
        {
            tmrMotionTimeout.Stop();
            conn.MotionTrigger(false);
            lblMotionTrigger.Visible = false;
            if (!audio.IsTalking && !conn.IsPeeking)
                video.SetTransmitRate(conn.OfficeFrameRateSlow);
        }

        /// <summary>
        /// Teardown in order: stop the motion timer, cancel any open transfer with a reason, close
        /// the screen saver, release the board, stop sending video, end the call, then disconnect.
        /// Process.Kill then ends the process at once, so no other thread can keep it running.
        /// </summary>
        private void OfficeWindow_FormClosed(object sender, FormClosedEventArgs e)
        {
            tmrMotionTimeout.Stop();
            if (frmTransfer != null)
            {
                conn.CancelTransferRequest(frmTransfer.Transfer.DictionaryPath, "Office node is shutting down.");
                frmTransfer.Close();
                frmTransfer = null;
            }
            if (ssaver != null)
            {
                ssaver.Close();
                ssaver.Dispose();
                ssaver = null;
            }
            if (ifkit != null)
            {
                ifkit.Dispose();
                ifkit = null;
            }
            video.StopTransmitting();
            audio.StopCall();
            audio.Dispose();
            conn.Disconnect(true);
            conn.Dispose();
            Process.GetCurrentProcess().Kill();
        }

        #endregion

        private void btnDoorbell_Click(object sender, EventArgs e)
        {
            conn.RingHomeDoorbell();
        }

        private void pbOutgoing_MouseDown(object sender, MouseEventArgs e)
        {
            // Uses the panel's coordinates rather than e.Location, because the preview box moves
            // under the cursor while it is dragged.
            dragstart = pnlVideo.PointToClient(Control.MousePosition);
            isdragging = true;
        }

        private void pbOutgoing_MouseMove(object sender, MouseEventArgs e)
        {
            if (isdragging)
            {
                if (e.Button == System.Windows.Forms.MouseButtons.Left)
                {
                    Point current = pnlVideo.PointToClient(Control.MousePosition);
                    // Moves by the mouse delta and clamps the box inside the panel. With a
                    // 671-wide panel and a 240-wide box, the largest Left is 431, so Left 420 plus
                    // 20 stops at 431.
                    pbOutgoing.Location = new Point(Math.Min(pnlVideo.Width - pbOutgoing.Width, Math.Max(0, pbOutgoing.Left + current.X - dragstart.X)),
                                                    Math.Min(pnlVideo.Height - pbOutgoing.Height, Math.Max(0, pbOutgoing.Top + current.Y - dragstart.Y)));
                    dragstart = current;
                    // Anchors the box to the panel corner it is closest to, so resizing the window
                    // keeps it at that corner.
                    if (pnlVideo.Width - pbOutgoing.Right < pbOutgoing.Left)
                    {
                        if (pnlVideo.Height - pbOutgoing.Bottom < pbOutgoing.Top)
                        {
                            pbOutgoing.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
                        }
                        else
                        {
                            pbOutgoing.Anchor = AnchorStyles.Top | AnchorStyles.Right;
                        }
                    }
                    else
                    {
                        if (pnlVideo.Height - pbOutgoing.Bottom < pbOutgoing.Top)
                        {
                            pbOutgoing.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
                        }
                        else
                        {
                            pbOutgoing.Anchor = AnchorStyles.Top | AnchorStyles.Left;
                        }
                    }                    
                }
                else
                    isdragging = false;
            }
        }

        private void OfficeWindow_SizeChanged(object sender, EventArgs e)
        {
            // The preview shows only while it is under half the panel in both directions. With
            // integer division, a 240x180 box needs a panel at least 482 wide and 362 tall.
            pbOutgoing.Visible = (pbOutgoing.Width < pnlVideo.Width / 2 && pbOutgoing.Height < pnlVideo.Height / 2);
            if (pbOutgoing.Visible)
            {
                // Pulls a visible preview back inside a panel that has shrunk.
                pbOutgoing.Location = new Point(Math.Min(pnlVideo.Width - pbOutgoing.Width, Math.Max(0, pbOutgoing.Left)),
                                                Math.Min(pnlVideo.Height - pbOutgoing.Height, Math.Max(0, pbOutgoing.Top)));
            }
        }
        #endregion

        #region Update Handlers
        /// <summary>
        /// A new capture size needs the video stopped and restarted around SetFrameSize, with
        /// transmission stopped first and restarted last. Rate, compression and protocol changes
        /// are applied while video runs, and unknown keys are ignored.
        /// </summary>
        public void StateUpdatedHandler(object sender, String settingkey)
        {
            if (settingkey.Equals("officecapturesize"))
            {
                video.StopTransmitting();
                video.StopVideo();
                video.SetFrameSize(conn.OfficeCaptureSize);
                video.StartVideo();
                video.StartTransmitting();
            }
            else if (settingkey.Equals("officecapturerate"))
            {
                video.SetCaptureRate(conn.OfficeCaptureRate);
            }
            else if (settingkey.Equals("officecompression"))
            {
                video.SetCompression(conn.OfficeCompression);
            }
            else if (settingkey.Equals("officeprotocol"))
            {
                video.SetProtocol(conn.OfficeProtocol);
            }
        }
        #endregion

        #region Menu Items
        private void miPhidgets_Click(object sender, EventArgs e)
        {
            // Opens a modal monitor on the same InterfaceKit instance.
            PhidgetMonitor frm = new PhidgetMonitor(ifkit);
            frm.ShowDialog();
            frm = null;
        }

        private void miDictionary_Click(object sender, EventArgs e)
        {
            DictionaryMonitor frm = new DictionaryMonitor(conn);
            frm.ShowDialog();
            frm = null;
        }
        #endregion

        private void simulateMotionTriggerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Feeds threshold+1 (capped at 1000) and then 0. The drop from threshold+1 to 0
            // exceeds the threshold, e.g. 51 for a threshold of 50, so it triggers when a client
            // is connected and no call is running. At the 1000 cap, a difference of 1000 only
            // triggers if the threshold is below 1000.
            MotionChanged(Math.Min(conn.OfficeMotionThreshold + 1, 1000));
            MotionChanged(0);
        }

        private void doorTriggerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Runs on the UI thread, so the window freezes for the motor delay.
            conn_DoorTriggered(true);
        }

        private void tmrPeekTimeout_Tick(object sender, EventArgs e)
        {
            // When the peek time runs out, the timer is stopped and the connection is asked to end
            // the peek.
            tmrPeekTimeout.Stop();
            conn.TriggerPeek(false);
        }
    }
}
