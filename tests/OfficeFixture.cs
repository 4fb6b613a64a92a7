/*
 * Runs OfficeWindow's message loop on a background STA thread and drives it from the test thread
 * as an xUnit fixture. The constructor answers the window's ConnectDialog twice, first with a port
 * that a local listener still holds and then with a free one. It then waits for "Server started."
 * in the chat, joins Home to that port as a client, and waits for btnDocument to be enabled. The
 * helpers reach private members by reflection and run their reads and clicks on the UI thread
 * through Invoke, while Poll and Until retry a condition for about 30 seconds.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using GroupLab.Networking;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MEdiaSpaceOffice.Tests
{
    // The real OfficeWindow on an STA thread, started through its ConnectDialog, with a client acting as the Home node.
    public class OfficeFixture
    {
        public OfficeWindow Window;
        public SharedDictionary Home = new SharedDictionary(null);
        public int Port;
        public int Dialogs = 0;

        public OfficeFixture()
        {
            // CodeBase is a file URI, so LocalPath turns it into a file path before its directory
            // is taken.
            Environment.CurrentDirectory = Path.GetDirectoryName(new Uri(typeof(OfficeWindow).Assembly.CodeBase).LocalPath); // the sounds are there
            // Port 0 lets the system pick a loopback port, which stays bound until taken.Stop, so
            // the first answer offers a port already in use.
            TcpListener taken = new TcpListener(IPAddress.Loopback, 0);
            taken.Start();
            Port = FreePort(); // while the taken port is held, so that it can't be the same one
            // Window is assigned on the UI thread, which is why Answer polls for it being set and
            // having a handle before any Invoke.
            Thread ui = new Thread(() => Application.Run(Window = new OfficeWindow()));
            ui.SetApartmentState(ApartmentState.STA);
            ui.IsBackground = true;
            ui.Start();
            // Answer waits for a fresh dialog each time, so the constructor fails on timeout
            // unless the window shows a second dialog after the first port.
            Answer(((IPEndPoint)taken.LocalEndpoint).Port);
            Answer(Port);
            taken.Stop();
            Until(() => Chat().Contains("Server started."));
            Assert.True(Home.Open("127.0.0.1", Port));
            Until(() => Enabled("btnDocument"));
        }

        // run as a process of its own by the closing test, as closing the window ends the process
        public static void Main()
        {
            OfficeFixture f = new OfficeFixture();
            // The port is written so the parent can connect; any line on standard input then
            // closes the window.
            Console.WriteLine(f.Port);
            Console.ReadLine();
            f.Window.BeginInvoke(new MethodInvoker(f.Window.Close));
            Thread.Sleep(Timeout.Infinite);
        }

        public static int FreePort()
        {
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            return port;
        }

        private void Answer(int port)
        {
            ConnectDialog dlg = null;
            // && short-circuits, so Window.Invoke runs only once the window exists and has a
            // handle; the Tag test skips a dialog that was already answered.
            Poll(() => Window != null && Window.IsHandleCreated && Ui(() => (dlg = Application.OpenForms.OfType<ConnectDialog>().FirstOrDefault(d => d.Visible && d.Tag == null)) != null));
            Dialogs++;
            dlg.Invoke(new MethodInvoker(() =>
            {
                dlg.Tag = "answered";
                // Controls finds children by their Name, as set in the dialog's
                // InitializeComponent.
                dlg.Controls["cbAddress"].Text = "127.0.0.1";
                ((NumericUpDown)dlg.Controls["nudPort"]).Value = port;
                ((Button)dlg.Controls["btnOK"]).PerformClick();
            }));
        }

        /// <summary>
        /// GetField on the runtime type does not find private fields declared on a base class; a
        /// missing name gives null, and GetValue then throws.
        /// </summary>
        public static object Field(object owner, string name)
        {
            return owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        public object Get(string name)
        {
            return Ui(() => Field(Window, name));
        }

        public bool Enabled(string name)
        {
            return Ui(() => ((Control)Get(name)).Enabled);
        }

        public void Call(object owner, string name, params object[] args)
        {
            Ui(() => owner.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(owner, args));
        }

        /// <summary>
        /// Invoke waits for PerformClick to return, so a click that opens a modal dialog blocks
        /// here until that dialog closes; Later avoids this.
        /// </summary>
        public void Click(string name)
        {
            Call(Get(name), "PerformClick");
        }

        public T Ui<T>(Func<T> f)
        {
            return (T)Window.Invoke(f);
        }

        public void Ui(Action a)
        {
            Window.Invoke(a);
        }

        public void Later(string name)
        {
            object item = Get(name);
            Window.BeginInvoke(new MethodInvoker(() => Call(item, "PerformClick")));
        }

        // a modal dialog that the named button or menu item opens, found by its caption
        public Form Open(string name, string caption)
        {
            Later(name);
            Form found = null;
            Until(() => (found = Application.OpenForms.Cast<Form>().FirstOrDefault(d => d.Text == caption && d.Visible)) != null);
            return found;
        }

        public void Until(Func<bool> condition)
        {
            Poll(() => Ui(condition));
        }

        public static void Poll(Func<bool> condition)
        {
            // Up to 600 checks 50 ms apart, about 30 s; the final check lets a condition met
            // during the last sleep still pass.
            for (int i = 0; i < 600 && !condition(); i++)
                Thread.Sleep(50);
            Assert.True(condition(), "timed out");
        }

        public int Interval(string timer)
        {
            return Ui(() => ((System.Windows.Forms.Timer)Field(Get("video"), timer)).Interval);
        }

        public int Rate()
        {
            // Timer.Interval is in milliseconds, so a faster transmit rate reads as a smaller
            // number.
            return Interval("transmittimer");
        }

        public string Chat()
        {
            return Ui(() => ((Control)Get("txtChatOutput")).Text);
        }

        public string Sound()
        {
            return Ui(() => ((System.Media.SoundPlayer)Get("sound")).SoundLocation);
        }
    }
}
