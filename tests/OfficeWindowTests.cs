/*
 * Drives the office window end to end through one shared OfficeFixture and a SharedDictionary
 * called home, which plays the home node's side of the connection. Tests either write keys such as
 * /chat, /peek, /phone/... or /settings/... into home, or invoke the window's private controls and
 * handlers by name, then poll until the window or the dictionary reflects the expected result.
 * Because the fixture and its window are shared by every test in the class, several tests put back
 * what they change: capture settings, the window state, the home connection, the door trigger. One
 * test runs a second copy of the program as a child process to check shutdown. A separate class
 * checks how SharedDictionary spreads changes between a server and several clients.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using GroupLab.Networking;
using GroupLab.Phidgets;
using MEdiaSpaceCore;
using MEdiaSpaceOffice.Properties;
using Xunit;
using Timer = System.Windows.Forms.Timer;

namespace MEdiaSpaceOffice.Tests
{
    /// <summary>
    /// IClassFixture makes xUnit create one OfficeFixture for all tests in this class, so state
    /// left behind by one test is seen by the next.
    /// </summary>
    public class OfficeWindowTests : IClassFixture<OfficeFixture>
    {
        private OfficeFixture f;
        /// <summary>
        /// Writes to home stand for what the home node sends, and reads from it show what the
        /// office window published.
        /// </summary>
        private SharedDictionary home;

        public OfficeWindowTests(OfficeFixture fixture)
        {
            f = fixture;
            home = fixture.Home;
        }

        /// <summary>
        /// Treats two images as the same when their sizes match and the pixel at (60, 60) matches.
        /// This is a cheap identity check, so both bitmaps must be at least 61 by 61, or GetPixel
        /// throws. The cast also requires the shown image to be a Bitmap.
        /// </summary>
        private static bool Shows(Image image, Bitmap expected)
        {
            Bitmap shown = (Bitmap)image;
            return shown.Size == expected.Size && shown.GetPixel(60, 60) == expected.GetPixel(60, 60);
        }

        /// <summary>
        /// Waits until the window's own connection, "conn", also sees false. A later check for true
        /// then proves a new ring, not a value left over from an earlier test.
        /// </summary>
        private void ClearHomeDoorbell()
        {
            home["/doorbell/home"] = false;
            f.Until(() => false.Equals(((SharedDictionary)f.Get("conn"))["/doorbell/home"]));
        }

        [Fact]
        public void Start_ServesWhereTheDialogSays_AndAsksAgainWhenThePortIsTaken()
        {
            // The fixture's count of two dialogs is what backs the test name's claim that the port
            // dialog was shown a second time.
            Assert.Equal(2, f.Dialogs);
            // The status label must start with the host name followed by " (".
            Assert.StartsWith(Dns.GetHostName() + " (", f.Ui(() => ((ToolStripItem)f.Get("lblStatus")).Text));
            Assert.Contains("Server started.", f.Chat());
            Assert.Equal("127.0.0.1", Settings.Default.OfficeIP);
            Assert.Equal(f.Port, Settings.Default.OfficePort);
        }

        [Fact]
        public void OutgoingPreview_DragsInsideThePanel_AndFollowsItsSize()
        {
            PictureBox pb = (PictureBox)f.Get("pbOutgoing");
            Panel panel = (Panel)f.Get("pnlVideo");
            // The cursor jumps from (500, 300) to (0, 1000) between MouseDown and MouseMove. This
            // drags the preview far left and down, so it must be clamped to the panel's left and
            // bottom edges and anchored there.
            f.Ui(() => Cursor.Position = new Point(500, 300));
            f.Call(f.Window, "pbOutgoing_MouseDown", pb, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            f.Ui(() => Cursor.Position = new Point(0, 1000));
            f.Call(f.Window, "pbOutgoing_MouseMove", pb, new MouseEventArgs(MouseButtons.Left, 0, 0, 0, 0));
            f.Ui(() =>
            {
                Assert.Equal(new Point(0, panel.Height - pb.Height), pb.Location);
                Assert.Equal(AnchorStyles.Bottom | AnchorStyles.Left, pb.Anchor);
                // Shrinking to the minimum size checks two rules: the preview stays inside the
                // panel, and it is visible only while smaller than half the panel in both width
                // and height. The window is maximized again afterwards for the other tests.
                f.Window.WindowState = FormWindowState.Normal;
                f.Window.Size = f.Window.MinimumSize;
                Assert.True(pb.Bottom <= panel.Height);
                Assert.Equal(pb.Width < panel.Width / 2 && pb.Height < panel.Height / 2, pb.Visible);
                f.Window.WindowState = FormWindowState.Maximized;
            });
        }

        [Fact]
        public void ScreenSaver_ComesUpWhenIdle_DownOnInputOrHome()
        {
            ScreenSaver saver = (ScreenSaver)f.Get("ssaver");
            // Closing home and waiting for btnDocument to go disabled ensures the window is in its
            // disconnected state before the idle timer is shortened.
            home.Close();
            f.Until(() => !f.Enabled("btnDocument"));
            // An idle interval of 300 ms lets the saver come up within the polling time.
            f.Ui(() => ((Timer)OfficeFixture.Field(saver, "idletimer")).Interval = 300);
            f.Until(() => saver.Visible);
            f.Call(saver, "OnClick", EventArgs.Empty);
            Assert.False(f.Ui(() => saver.Visible));
            // After a click dismisses it, the saver must come up again by itself before the key
            // test.
            f.Until(() => saver.Visible);
            f.Call(saver, "OnKeyDown", new KeyEventArgs(Keys.Space));
            Assert.False(f.Ui(() => saver.Visible));
            home.Open("127.0.0.1", f.Port);
            f.Until(() => f.Enabled("btnDocument") && !saver.Visible);
            // Sleeping for two idle intervals after reconnecting shows that the saver stays down
            // while home is connected.
            Thread.Sleep(600);
            Assert.False(f.Ui(() => saver.Visible));
        }

        [Fact]
        public void ControlPanel_ShowsTheOfficeSettings_AndAChangeReachesHomeAndVideo()
        {
            Form panel = f.Open("btnConfig", "MEdiaSpace - Control Panel");
            string shown = "";
            f.Ui(() =>
            {
                PropertyGrid grid = (PropertyGrid)panel.Controls[0];
                GridItem root = grid.SelectedGridItem;
                while (root.Parent != null) root = root.Parent;
                // The panel is closed first, but its grid items are still used below to read
                // labels and set a value.
                panel.Close();
                foreach (GridItem item in root.GridItems.Cast<GridItem>().First(c => c.Label == "Office").GridItems)
                {
                    shown += item.Label + " ";
                    if (item.Label == "OfficeCaptureRate") item.PropertyDescriptor.SetValue(grid.SelectedObject, 4);
                }
            });
            Assert.Equal("OfficeCaptureRate OfficeCaptureSize OfficeCompression OfficeFrameRateFast OfficeFrameRateSlow OfficeMotionThreshold OfficeMotionTriggerTimeout OfficePeekDuration OfficeProtocol ", shown);
            // A capture rate of 4 per second gives 1000 / 4 = 250 ms for capturetimer. The new
            // value must also reach home under /settings/officecapturerate.
            f.Until(() => 4.Equals(home["/settings/officecapturerate"]) && f.Interval("capturetimer") == 250);
            // Puts back a rate of 10 so later tests see their usual capture interval.
            home["/settings/officecapturerate"] = 10;
        }

        [Fact]
        public void Closing_CancelsTheTransfer_StopsServing_AndEndsTheProcess()
        {
            // Runs a second copy of the test program, whose first line of standard output is the
            // port it serves on.
            ProcessStartInfo start = new ProcessStartInfo("mono", "MEdiaSpaceOffice.Tests.exe");
            start.UseShellExecute = false;
            start.RedirectStandardInput = start.RedirectStandardOutput = true;
            Process office = Process.Start(start);
            try
            {
                SharedDictionary other = new SharedDictionary(null);
                Assert.True(other.Open("127.0.0.1", int.Parse(office.StandardOutput.ReadLine())));
                // A file offer is an array of the sender and the bytes. The entry going back to
                // null is taken as the offer having been taken up, so a transfer is in progress
                // when shutdown starts.
                other["/filetransfer/last.txt"] = new object[] { "home", new byte[] { 1 } };
                OfficeFixture.Poll(() => other["/filetransfer/last.txt"] == null);
                // A line on standard input makes the child shut down. It must replace the pending
                // transfer entry with the shutdown message, exit within 10 seconds and drop the
                // connection.
                office.StandardInput.WriteLine();
                OfficeFixture.Poll(() => "Office node is shutting down.".Equals(other["/filetransfer/last.txt"]));
                Assert.True(office.WaitForExit(10000));
                OfficeFixture.Poll(() => !other.IsConnected);
            }
            finally
            {
                // Kill can throw InvalidOperationException if the process exits between the
                // HasExited check and the call.
                if (!office.HasExited) try { office.Kill(); } catch (InvalidOperationException) { } // it may end meanwhile
            }
        }

        [Fact]
        public void HomeDisconnectsAndConnects_ControlsFollow_AndPreviewShowsCamera()
        {
            home.Close();
            // Disconnection must be logged in the chat and must disable btnDocument, btnPhone,
            // btnDoorbell and txtChatInput.
            f.Until(() => !f.Enabled("btnDocument") && f.Chat().Contains("Client disconnected."));
            Assert.False(f.Enabled("btnPhone") || f.Enabled("btnDoorbell") || f.Enabled("txtChatInput"));
            // While disconnected, the incoming picture shows the notconnected resource image.
            Assert.True(f.Ui(() => Shows(((PictureBox)f.Get("pbIncoming")).Image, Resources.notconnected)));
            Image first = f.Ui(() => ((PictureBox)f.Get("pbOutgoing")).Image);
            // The outgoing preview keeps getting new images while home is away, so the local
            // camera keeps running.
            f.Until(() => ((PictureBox)f.Get("pbOutgoing")).Image != first);
            home.Open("127.0.0.1", f.Port);
            f.Until(() => f.Enabled("btnDocument") && f.Enabled("txtChatInput") && f.Enabled("btnDoorbell"));
            Assert.Contains("Client connected.", f.Chat());
        }

        [Fact]
        public void Chat_ShowsHomeMessages_SendsOfficeLines_SkipsBlankOnes()
        {
            // A chat entry is a two-element array: the sender, then the text.
            home["/chat"] = new string[] { "home", "hello office" };
            f.Until(() => f.Chat().Contains("hello office"));
            // Home messages are shown as "Home [...]: text" and play message.wav.
            Assert.Matches(@"Home \[.*\]: hello office", f.Chat());
            Assert.EndsWith("message.wav", f.Sound());
            TextBox input = (TextBox)f.Get("txtChatInput");
            f.Ui(() => input.Text = "hello home");
            f.Call(f.Window, "chatInputBox_KeyDown", input, new KeyEventArgs(Keys.Return));
            // Sending publishes ["office", text] to /chat and clears the input box.
            f.Until(() => ((string[])home["/chat"])[1] == "hello home" && input.Text == "");
            Assert.Equal("office", ((string[])home["/chat"])[0]);
            Assert.Matches(@"Office \[.*\]: hello home", f.Chat());
            // Input made only of spaces must not be sent. After 200 ms, /chat must still hold the
            // last real message.
            f.Ui(() => input.Text = "   ");
            f.Call(f.Window, "chatInputBox_KeyDown", input, new KeyEventArgs(Keys.Return));
            Thread.Sleep(200);
            Assert.Equal("hello home", ((string[])home["/chat"])[1]);
        }

        [Fact]
        public void Doorbell_RingsHome_AndHomeRingFlashesTheWindow()
        {
            ClearHomeDoorbell();
            f.Click("btnDoorbell");
            f.Until(() => true.Equals(home["/doorbell/home"]));
            // With two flashes, the caption is expected to change four times, once to flash and
            // once to restore, for each flash.
            Settings.Default["DoorbellFlashCount"] = 2;
            // Waits for FlashWindow's private static flashing table to be empty, so no flash left
            // over from another test adds caption changes.
            f.Until(() => ((System.Collections.IDictionary)typeof(FlashWindow).GetField("flashing", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Count == 0);
            string caption = f.Ui(() => f.Window.Text);
            int changes = 0;
            EventHandler counter = delegate { changes++; };
            f.Ui(() => f.Window.TextChanged += counter);
            home["/doorbell/office"] = true;
            f.Until(() => changes == 4);
            // The 700 ms pause after the fourth change shows that no further changes follow and
            // that the caption ends where it started.
            Thread.Sleep(700);
            f.Ui(() => f.Window.TextChanged -= counter);
            Assert.Equal(4, changes);
            Assert.Equal(caption, f.Ui(() => f.Window.Text));
            Assert.EndsWith("doorbell.wav", f.Sound());
        }

        [Fact]
        public void Peek_ShowsAndGoesFast_ThenEndsByItself()
        {
            // A peek duration of 1 makes the peek end quickly. While peeking the frame rate is
            // 100, and the window resets /peek to false by itself, after which the rate is back to
            // 5000.
            home["/settings/officepeekduration"] = 1;
            home["/peek"] = true;
            ToolStripItem peeking = (ToolStripItem)f.Get("lblPeeking");
            f.Until(() => peeking.Visible);
            Assert.Equal(100, f.Rate());
            f.Until(() => false.Equals(home["/peek"]) && !peeking.Visible);
            Assert.Equal(5000, f.Rate());
        }

        [Fact]
        public void DictionaryMonitor_ListsTheSharedEntries()
        {
            Form monitor = f.Open("miDictionary", "Dictionary Monitor");
            ListView list = (ListView)monitor.Controls[0];
            home["/chat"] = new string[] { "home", "monitored" };
            // The monitor shows each key with its value as text. Arrays are written as "{ home,
            // monitored }".
            f.Until(() => list.Items["/chat"] != null);
            f.Ui(() =>
            {
                monitor.Close();
                // The office publishes the local user name as its Skype name under
                // /office/skypeuser.
                Assert.Equal(Environment.UserName, list.Items["/office/skypeuser"].SubItems[1].Text);
                Assert.Equal("{ home, monitored }", list.Items["/chat"].SubItems[1].Text);
            });
        }

        [Fact]
        public void Video_SentToHomeAtTheSlowRate()
        {
            // Outside peeks, calls and motion, frames go to home at rate 5000 and at the default
            // 320 by 240 size.
            f.Until(() => home["/office/video"] is byte[]);
            Assert.Equal(5000, f.Rate());
            using (Bitmap frame = new Bitmap(new MemoryStream((byte[])home["/office/video"])))
                Assert.Equal(new Size(320, 240), frame.Size);
        }

        [Fact]
        public void Video_FromHomeShownAtItsSize()
        {
            // A 50 by 40 JPEG from home must be shown at its own size in the incoming picture.
            MemoryStream jpeg = new MemoryStream();
            new Bitmap(50, 40).Save(jpeg, ImageFormat.Jpeg);
            home["/home/video"] = jpeg.ToArray();
            f.Until(() => ((PictureBox)f.Get("pbIncoming")).Image.Size == new Size(50, 40));
        }

        [Fact]
        public void Video_FollowsTheOfficeSettings()
        {
            // Rate 5 gives 1000 / 5 = 200 ms for capturetimer.
            home["/settings/officecapturerate"] = 5;
            f.Until(() => f.Interval("capturetimer") == 200);
            home["/settings/officecapturesize"] = new Size(160, 120);
            home["/settings/officeprotocol"] = "png";
            // The pause lets the new size and protocol take effect. The peek then switches to the
            // fast rate so frames arrive quickly.
            Thread.Sleep(300);
            home["/peek"] = true;
            // PNG data starts with the byte 0x89, so NextFrame waits for a frame in the new
            // format.
            using (Bitmap frame = new Bitmap(new MemoryStream(NextFrame(0x89))))
                Assert.Equal(new Size(160, 120), frame.Size);
            home["/settings/officeprotocol"] = "jpeg";
            home["/settings/officecompression"] = 95;
            // JPEG data starts with 0xFF. The same scene encoded at compression 5 must be less
            // than half the size it has at 95.
            int fine = NextFrame(0xFF).Length;
            home["/settings/officecompression"] = 5;
            Thread.Sleep(300);
            int coarse = NextFrame(0xFF).Length;
            // Settings are put back before the assertion, so a failed comparison does not leave
            // other tests with changed capture settings.
            home["/peek"] = false;
            home["/settings/officecapturerate"] = 10;
            home["/settings/officecapturesize"] = new Size(320, 240);
            home["/settings/officecompression"] = 50;
            Assert.True(coarse * 2 < fine);
        }

        /// <summary>
        /// Clears /office/video and then polls for a new array whose first byte matches. Frames
        /// sent before a format change are skipped this way.
        /// </summary>
        private byte[] NextFrame(byte first)
        {
            home["/office/video"] = null;
            byte[] frame = null;
            OfficeFixture.Poll(() => (frame = home["/office/video"] as byte[]) != null && frame[0] == first);
            return frame;
        }

        private SkypeManager Audio()
        {
            return (SkypeManager)f.Get("audio");
        }

        /// <summary>
        /// Publishes the home Skype name, then waits until the audio manager targets that name and
        /// the phone button is enabled.
        /// </summary>
        private void CallHome(string name)
        {
            home["/home/skypeuser"] = name;
            f.Until(() => Audio().TargetUsername == name && f.Enabled("btnPhone"));
        }

        [Fact]
        public void SkypeNames_Exchanged()
        {
            Assert.Equal(Environment.UserName, home["/office/skypeuser"]);
            CallHome("homeuser");
        }

        [Fact]
        public void Call_LocksPlacesAndHangsUp()
        {
            CallHome("homeuser");
            string locks = "";
            // Records every value written to /phone/office. A placed call must lock the phone with
            // True and then release it with False.
            EntryChangedHandler watch = (sender, key, value) => { if (key == "/phone/office") locks += value + " "; };
            home.EntryChanged += watch;
            Button phone = (Button)f.Get("btnPhone");
            f.Click("btnPhone");
            f.Until(() => locks == "True False ");
            home.EntryChanged -= watch;
            // While talking, the button shows the hang-up image and frames go at rate 100. After
            // hanging up, it shows the call image and the rate goes back to 5000.
            Assert.True(f.Ui(() => Audio().IsTalking && Shows(phone.Image, Resources.hangup_xlarge) && f.Rate() == 100));
            f.Click("btnPhone");
            Assert.True(f.Ui(() => !Audio().IsTalking && Shows(phone.Image, Resources.call_xlarge) && f.Rate() == 5000));
        }

        [Fact]
        public void HomeLockingThePhone_DisablesIt()
        {
            CallHome("homeuser");
            // A lock from home under /phone/home disables the phone button until home writes
            // false.
            home["/phone/home"] = true;
            f.Until(() => !f.Enabled("btnPhone"));
            home["/phone/home"] = false;
            f.Until(() => f.Enabled("btnPhone"));
        }

        [Fact]
        public void IncomingCall_PlaysTheCallSound()
        {
            // Ring on the manager's private client is used to simulate an incoming call from home.
            f.Ui(() => ((Skype.SkypeClient)OfficeFixture.Field(Audio(), "client")).Ring("homeuser"));
            Assert.EndsWith("call.wav", f.Sound());
        }

        [Fact]
        public void CallToAnEmptyName_Fails()
        {
            // Calling an empty name must bring up a "Call Failed" box and leave /phone/office at
            // false. "homeuser" is restored afterwards.
            CallHome("");
            Form box = f.Open("btnPhone", "Call Failed");
            f.Ui(() => box.Close());
            f.Until(() => false.Equals(home["/phone/office"]));
            CallHome("homeuser");
        }

        /// <summary>
        /// Types the path into the combo box whose top is closest to the "File name:" label, then
        /// presses Open. It returns the transfer window once frmTransfer exists.
        /// </summary>
        private Form SendFile(string path)
        {
            Form dialog = f.Open("btnDocument", "Send file...");
            f.Ui(() =>
            {
                Control label = dialog.Controls.Cast<Control>().First(c => c.Text == "File name:");
                dialog.Controls.OfType<ComboBox>().OrderBy(c => Math.Abs(c.Top - label.Top)).First().Text = path;
                dialog.Controls.OfType<Button>().First(b => b.Text == "Open").PerformClick();
            });
            f.Until(() => f.Get("frmTransfer") != null);
            return (Form)f.Get("frmTransfer");
        }

        private string Status(Form transfer)
        {
            return f.Ui(() => ((Label)OfficeFixture.Field(transfer, "lblStatus")).Text);
        }

        private void CloseTransfer(Form transfer)
        {
            f.Ui(() => transfer.Close());
            // btnDocument being enabled again is taken as the sign that the transfer window is
            // gone.
            f.Until(() => f.Enabled("btnDocument"));
        }

        [Fact]
        public void SendFile_RefusedThenSent()
        {
            string path = Path.Combine(Path.GetTempPath(), "hello.txt");
            File.WriteAllText(path, "hello home");
            Form transfer = SendFile(path);
            // The window publishes the file as ["office", bytes] under /filetransfer/ plus the
            // file name.
            OfficeFixture.Poll(() => home["/filetransfer/hello.txt"] is object[]);
            Assert.Equal(new object[] { "office", File.ReadAllBytes(path) }, (object[])home["/filetransfer/hello.txt"]);
            // A string reply from home is a refusal, shown as "Refused: " plus the reply. A null
            // reply means the file was received, shown as "Sent.".
            home["/filetransfer/hello.txt"] = "no room";
            f.Until(() => Status(transfer) == "Refused: no room");
            CloseTransfer(transfer);
            transfer = SendFile(path);
            OfficeFixture.Poll(() => home["/filetransfer/hello.txt"] is object[]);
            home["/filetransfer/hello.txt"] = null;
            f.Until(() => Status(transfer) == "Sent.");
            CloseTransfer(transfer);
        }

        [Fact]
        public void ReceiveFile_SavedIntoTheFolder_AndASecondOneRefused()
        {
            // A new GUID folder keeps the received file apart from earlier runs.
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Settings.Default["FileTransferFolder"] = folder;
            byte[] contents = new byte[] { 0, 1, 2, 255 };
            home["/filetransfer/in.bin"] = new object[] { "home", contents };
            // The office saves the bytes into FileTransferFolder, clears the entry to null and
            // opens a transfer window whose status names the folder.
            f.Until(() => home["/filetransfer/in.bin"] == null && f.Get("frmTransfer") != null);
            Assert.Equal(contents, File.ReadAllBytes(Path.Combine(folder, "in.bin")));
            Form transfer = (Form)f.Get("frmTransfer");
            Assert.Contains(folder, Status(transfer));
            // While that window is open, a second offer is answered with "Receiver not ready for
            // more files." instead of being saved.
            home["/filetransfer/two.bin"] = new object[] { "home", contents };
            OfficeFixture.Poll(() => "Receiver not ready for more files.".Equals(home["/filetransfer/two.bin"]));
            CloseTransfer(transfer);
        }

        private InterfaceKit Kit()
        {
            return (InterfaceKit)f.Get("ifkit");
        }

        [Fact]
        public void DoorAvailable_FollowsTheBoard()
        {
            OfficeFixture.Poll(() => true.Equals(home["/door/available"]));
            // Turning AutoAttach off on the board must publish false under /door/available, and
            // turning it back on must publish true.
            f.Ui(() => Kit().AutoAttach = false);
            OfficeFixture.Poll(() => false.Equals(home["/door/available"]));
            f.Ui(() => Kit().AutoAttach = true);
            OfficeFixture.Poll(() => true.Equals(home["/door/available"]));
        }

        [Fact]
        public void Door_OpensOnHomeTrigger_AndFromTools()
        {
            BitState motor = Kit().Outputs[Settings.Default.DoorMotorPort];
            OfficeFixture.Poll(() => Kit().Attached);
            // A trigger from home switches the motor output on, then off again more than one
            // second later.
            home["/door/trigger"] = true;
            OfficeFixture.Poll(() => motor.State);
            DateTime opened = DateTime.Now;
            OfficeFixture.Poll(() => !motor.State);
            Assert.True(DateTime.Now - opened > TimeSpan.FromSeconds(1));
            // The same open cycle must also follow the tools menu item. The trigger is reset to
            // false at the end.
            f.Later("doorTriggerToolStripMenuItem");
            OfficeFixture.Poll(() => motor.State);
            OfficeFixture.Poll(() => !motor.State);
            home["/door/trigger"] = false;
        }

        [Fact]
        public void DoorStatus_ReachesHome()
        {
            // The door status input is mirrored to home as /door/status.
            f.Ui(() => Kit().Inputs[Settings.Default.DoorStatusPort].State = true);
            OfficeFixture.Poll(() => true.Equals(home["/door/status"]));
            f.Ui(() => Kit().Inputs[Settings.Default.DoorStatusPort].State = false);
            OfficeFixture.Poll(() => false.Equals(home["/door/status"]));
        }

        [Fact]
        public void DoorbellButton_RingsHomeAndEchoes()
        {
            ClearHomeDoorbell();
            // Pressing the board's doorbell input rings home and plays doorbell.wav locally.
            f.Ui(() => Kit().Inputs[Settings.Default.DoorbellPort].State = true);
            OfficeFixture.Poll(() => true.Equals(home["/doorbell/home"]));
            Assert.EndsWith("doorbell.wav", f.Sound());
            f.Ui(() => Kit().Inputs[Settings.Default.DoorbellPort].State = false);
        }

        [Fact]
        public void Motion_AboveTheThresholdGoesFast_ThenTimesOut()
        {
            ToolStripItem label = (ToolStripItem)f.Get("lblMotionTrigger");
            Sensor sensor = Kit().Sensors[Settings.Default.MotionSensorPort];
            // A timeout of 1 ends the motion trigger soon. The wait ensures "conn" has applied the
            // timeout before the sensor changes.
            home["/settings/officemotiontriggertimeout"] = 1;
            f.Until(() => ((OfficeConnection)f.Get("conn")).OfficeMotionTriggerTimeout == 1);
            // The change from 500 to 550 must not trigger motion. The jump to 800 must set
            // /motion, show the label and raise the rate to 100, and the timeout must then undo
            // all three.
            f.Ui(() => sensor.Value = 500);
            f.Until(() => !label.Visible);
            f.Ui(() => sensor.Value = 550);
            Thread.Sleep(200);
            Assert.False(f.Ui(() => label.Visible || true.Equals(home["/motion"])));
            f.Ui(() => sensor.Value = 800);
            f.Until(() => true.Equals(home["/motion"]) && label.Visible && f.Rate() == 100);
            f.Until(() => false.Equals(home["/motion"]) && !label.Visible && f.Rate() == 5000);
            // The simulate menu item must also set /motion and let it time out.
            f.Click("simulateMotionTriggerToolStripMenuItem");
            OfficeFixture.Poll(() => true.Equals(home["/motion"]));
            OfficeFixture.Poll(() => false.Equals(home["/motion"]));
        }

        [Fact]
        public void PhidgetsMonitor_ShowsTheBoard()
        {
            Form monitor = f.Open("miPhidgets", "Phidgets Monitor");
            f.Ui(() => Kit().Sensors[3].Value = 420);
            // The sensor value must appear as text in the monitor list.
            f.Until(() => ((ListView)monitor.Controls[0]).Items[19].SubItems[1].Text == "420");
            f.Ui(() => monitor.Close());
        }
    }

    public class SharedDictionaryTests
    {
        [Fact]
        public void Changes_ReachEveryPeer_AndANewClientGetsAllEntries()
        {
            // The server publishes changes as well, and clients a and b see each other's writes
            // through it.
            SharedDictionary server = new SharedDictionary(null), a = new SharedDictionary(null), b = new SharedDictionary(null), c = new SharedDictionary(null);
            int port = OfficeFixture.FreePort();
            Assert.True(server.Start("127.0.0.1", port) && a.Open("127.0.0.1", port) && b.Open("127.0.0.1", port));
            a["/x"] = 1;
            OfficeFixture.Poll(() => 1.Equals(server["/x"]) && 1.Equals(b["/x"]));
            // Writing null removes a key for every peer.
            b["/x"] = null;
            OfficeFixture.Poll(() => server["/x"] == null && a["/x"] == null);
            server["/y"] = "s";
            OfficeFixture.Poll(() => "s".Equals(a["/y"]) && "s".Equals(b["/y"]));
            Assert.True(c.Open("127.0.0.1", port));
            // Client c joins late and still gets every entry. /x is absent because it was removed,
            // so only /y arrives.
            Assert.Equal(new string[] { "/y" }, c.Keys);
            server.Close();
        }
    }
}
