/*
 * Wraps a shared dictionary of path-like keys as the office side of a link to a home client.
 * Writes go through methods and properties that set keys such as "/chat" or "/settings/...".
 * conn_EntryChanged routes incoming entry changes into typed events. Settings are stored under
 * "/settings/" and read back with defaults when absent. Connected fires only after Start succeeds,
 * and Disconnect can also blank every key.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using GroupLab.Networking;

namespace MEdiaSpaceCore
{
    public class OfficeConnection : SharedDictionary
    {
        public event EventHandler Connected;
        public event EventHandler HomeConnected;
        public event EventHandler HomeDisconnected;
        public event StateUpdatedHandler StateUpdated;
        public event ChatUpdatedHandler ChatUpdated;
        public event SkypeUserUpdatedHandler HomeSkypeUserUpdated;
        public event FileTransferRequestedHandler FileTransferRequested;
        public event TriggerHandler DoorTriggered;
        public event TriggerHandler OfficeDoorbellTriggered;
        public event PhoneLockedHandler PhoneLocked;
        public event EventHandler PeekStarted;
        public event EventHandler PeekStopped;

        /// <summary>
        /// The base class's entry and client events are hooked here, so the handlers below see
        /// every change for this object's lifetime.
        /// </summary>
        public OfficeConnection(ISynchronizeInvoke owner)
            : base(owner)
        {
            EntryChanged += new EntryChangedHandler(conn_EntryChanged);
            ClientConnected += new EventHandler(conn_ClientConnected);
            ClientDisconnected += new EventHandler(conn_ClientDisconnected);
        }

        #region Connection
        /// <summary>
        /// Returns false without raising Connected when Start fails; a true result means listeners
        /// have already been told.
        /// </summary>
        public bool Connect(string ip, int port)
        {
            if (!Start(ip, port))
                return false;
            if (Connected != null) Connected(this, EventArgs.Empty);
            return true;
        }

        /// <summary>
        /// With clear set, each key is set to null after closing, so getters such as IsPeeking read
        /// false and the settings fall back to their defaults.
        /// </summary>
        public void Disconnect(bool clear)
        {
            Close();
            if (clear)
            {
                foreach (string key in Keys)
                    this[key] = null;
            }
        }

        public bool IsClientConnected
        {
            get { return ClientCount > 0; }
        }

        void conn_ClientConnected(object sender, EventArgs e)
        {
            if (HomeConnected != null) HomeConnected(this, e);
        }

        void conn_ClientDisconnected(object sender, EventArgs e)
        {
            if (HomeDisconnected != null) HomeDisconnected(this, e);
        }

        void conn_EntryChanged(object sender, string key, object value)
        {
            // A value that is not a bool counts as false, so a null trigger entry reports off.
            bool on = value is bool && (bool)value;
            object[] request = value as object[];
            string[] chat = value as string[];
            // Keys are tested in order and the first match wins. The second "/peek" branch relies
            // on the true case coming first, so any other value, including null, reports a stopped
            // peek.
            if (key.Equals("/home/skypeuser"))
            {
                if (HomeSkypeUserUpdated != null) HomeSkypeUserUpdated(value as string);
            }
            else if (key.Equals("/chat") && chat != null)
            {
                if (ChatUpdated != null) ChatUpdated(chat[0], chat[1]);
            }
            else if (key.StartsWith("/filetransfer/") && request != null && !"office".Equals(request[0]))
            {
                // Requests whose first element is "office" are skipped, so only requests from the
                // other side raise FileTransferRequested. The event carries the full key, which
                // CancelTransferRequest takes as its path.
                if (FileTransferRequested != null) FileTransferRequested(key);
            }
            else if (key.Equals("/door/trigger"))
            {
                if (DoorTriggered != null) DoorTriggered(on);
            }
            else if (key.Equals("/doorbell/office"))
            {
                if (OfficeDoorbellTriggered != null) OfficeDoorbellTriggered(on);
            }
            else if (key.StartsWith("/phone/"))
            {
                // The user is the rest of the key: "/phone/desk" gives "desk", the same key
                // LockPhone builds.
                if (PhoneLocked != null) PhoneLocked(key.Substring("/phone/".Length), on);
            }
            else if (key.Equals("/peek") && on)
            {
                if (PeekStarted != null) PeekStarted(this, EventArgs.Empty);
            }
            else if (key.Equals("/peek"))
            {
                if (PeekStopped != null) PeekStopped(this, EventArgs.Empty);
            }
            else if (key.StartsWith("/settings/"))
            {
                // Listeners get the setting name without its prefix, so
                // "/settings/officecompression" reports "officecompression".
                if (StateUpdated != null) StateUpdated(this, key.Substring("/settings/".Length));
            }
        }
        #endregion

        #region Office and Home
        public string OfficeSkypeUsername
        {
            set { this["/office/skypeuser"] = value; }
        }

        public void SendChatMessage(string message)
        {
            // A chat entry is a two-element array of sender and message, the shape
            // conn_EntryChanged unpacks for ChatUpdated.
            this["/chat"] = new string[] { "office", message };
        }

        public void CancelTransferRequest(string path, string reason)
        {
            // Overwrites the request entry with a string, so it is no longer an object array and
            // the file-transfer branch above no longer matches it.
            this[path] = reason;
        }

        public void SetDoorAvailable(bool available)
        {
            this["/door/available"] = available;
        }

        public bool DoorStatus
        {
            set { this["/door/status"] = value; }
        }

        public void RingHomeDoorbell()
        {
            this["/doorbell/home"] = true;
        }

        public void LockPhone(string user, bool locked)
        {
            this["/phone/" + user] = locked;
        }

        public void TriggerPeek(bool peek)
        {
            this["/peek"] = peek;
        }

        public bool IsPeeking
        {
            // true.Equals makes a null or non-bool entry read as false instead of throwing.
            get { return true.Equals(this["/peek"]); }
        }

        public void MotionTrigger(bool triggered)
        {
            this["/motion"] = triggered;
        }

        public bool IsMotionTriggered
        {
            get { return true.Equals(this["/motion"]); }
        }
        #endregion

        #region Settings
        /// <summary>
        /// Returns the stored value, or absent when the entry is null. The callers' casts unbox, so
        /// a stored value must have exactly the property's type, such as an int for
        /// OfficeCaptureRate.
        /// </summary>
        private object Setting(string key, object absent)
        {
            object value = this["/settings/" + key];
            return value != null ? value : absent;
        }

        /// <summary>
        /// ControlPanel's grid filters on this category, so only these properties appear there, and
        /// each edit writes back into the shared dictionary.
        /// </summary>
        [Category("Office")]
        public Size OfficeCaptureSize
        {
            get { return (Size)Setting("officecapturesize", new Size(320, 240)); }
            set { this["/settings/officecapturesize"] = value; }
        }

        [Category("Office")]
        public int OfficeCaptureRate
        {
            get { return (int)Setting("officecapturerate", 10); }
            set { this["/settings/officecapturerate"] = value; }
        }

        [Category("Office")]
        public int OfficeCompression
        {
            get { return (int)Setting("officecompression", 50); }
            set { this["/settings/officecompression"] = value; }
        }

        [Category("Office")]
        public string OfficeProtocol
        {
            get { return (string)Setting("officeprotocol", "jpeg"); }
            set { this["/settings/officeprotocol"] = value; }
        }

        [Category("Office")]
        public double OfficeFrameRateSlow
        {
            get { return (double)Setting("officeframerateslow", 0.2); }
            set { this["/settings/officeframerateslow"] = value; }
        }

        [Category("Office")]
        public double OfficeFrameRateFast
        {
            get { return (double)Setting("officeframeratefast", 10.0); }
            set { this["/settings/officeframeratefast"] = value; }
        }

        [Category("Office")]
        public int OfficePeekDuration
        {
            get { return (int)Setting("officepeekduration", 10); }
            set { this["/settings/officepeekduration"] = value; }
        }

        [Category("Office")]
        public int OfficeMotionThreshold
        {
            get { return (int)Setting("officemotionthreshold", 100); }
            set { this["/settings/officemotionthreshold"] = value; }
        }

        [Category("Office")]
        public int OfficeMotionTriggerTimeout
        {
            get { return (int)Setting("officemotiontriggertimeout", 10); }
            set { this["/settings/officemotiontriggertimeout"] = value; }
        }
        #endregion
    }
}
