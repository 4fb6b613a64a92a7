// Stand-in for GroupLab.Networking's SharedDictionary (the maker's networking library can't be had here):
// entries kept the same on a TCP server and its clients, each message a BinaryFormatter-serialized object[] { key, value }.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;

namespace GroupLab.Networking
{
    public delegate void EntryChangedHandler(object sender, string key, object value);

    public class SharedDictionary : Component
    {
        private ISynchronizeInvoke invoker;
        private Dictionary<string, object> entries = new Dictionary<string, object>();
        private List<TcpClient> peers = new List<TcpClient>();
        private TcpListener listener = null;

        public event EntryChangedHandler EntryChanged;
        public event EventHandler ClientConnected;
        public event EventHandler ClientDisconnected;

        public SharedDictionary(ISynchronizeInvoke invoker)
        {
            this.invoker = invoker;
        }

        #region Entries
        public object this[string key]
        {
            get
            {
                lock (entries)
                {
                    object value;
                    entries.TryGetValue(key, out value);
                    return value;
                }
            }
            set { Change(key, value, null); }
        }

        public string[] Keys
        {
            get { lock (entries) { return new List<string>(entries.Keys).ToArray(); } }
        }

        private void Change(string key, object value, TcpClient from)
        {
            lock (entries)
            {
                if (value == null)
                    entries.Remove(key);
                else
                    entries[key] = value;
                foreach (TcpClient peer in peers)
                {
                    if (peer != from)
                        Send(peer, key, value);
                }
            }
            Raise(EntryChanged, new object[] { this, key, value });
        }

        private void Raise(Delegate handler, object[] args)
        {
            if (handler == null)
                return;
            if (invoker != null && invoker.InvokeRequired)
                invoker.BeginInvoke(handler, args);
            else
                handler.DynamicInvoke(args);
        }
        #endregion

        #region Connection
        public bool IsConnected
        {
            get { return listener != null || peers.Count > 0; }
        }

        public int ClientCount
        {
            get { return listener != null ? peers.Count : 0; }
        }

        public bool Start(string ip, int port)
        {
            try
            {
                listener = new TcpListener(IPAddress.Parse(ip), port);
                listener.Start();
            }
            catch (SocketException)
            {
                listener = null;
                return false;
            }
            Thread accepting = new Thread(new ParameterizedThreadStart(Accept));
            accepting.IsBackground = true;
            accepting.Start(listener);
            return true;
        }

        public bool Open(string host, int port)
        {
            TcpClient server = new TcpClient();
            try
            {
                server.Connect(host, port);
                object[] message;
                while ((message = Receive(server))[0] != null)
                    Change((string)message[0], message[1], server);
            }
            catch (Exception)
            {
                server.Close();
                return false;
            }
            lock (entries)
                peers.Add(server);
            Listen(server);
            return true;
        }

        public void Close()
        {
            if (listener != null)
            {
                listener.Stop();
                listener = null;
            }
            lock (entries)
            {
                foreach (TcpClient peer in peers)
                    peer.Close();
                peers.Clear();
            }
        }

        private void Accept(object server)
        {
            try
            {
                while (true)
                {
                    TcpClient client = ((TcpListener)server).AcceptTcpClient();
                    lock (entries)
                    {
                        foreach (KeyValuePair<string, object> entry in entries)
                            Send(client, entry.Key, entry.Value);
                        Send(client, null, null); // every entry sent
                        peers.Add(client);
                    }
                    Listen(client);
                    Raise(ClientConnected, new object[] { this, EventArgs.Empty });
                }
            }
            catch (SocketException)
            {
                // stopped serving
            }
        }

        private void Listen(TcpClient peer)
        {
            Thread listening = new Thread(new ParameterizedThreadStart(Read));
            listening.IsBackground = true;
            listening.Start(peer);
        }

        private void Read(object state)
        {
            TcpClient peer = (TcpClient)state;
            try
            {
                while (true)
                {
                    object[] message = Receive(peer);
                    Change((string)message[0], message[1], peer);
                }
            }
            catch (Exception)
            {
                // the peer has gone
            }
            bool removed;
            lock (entries)
                removed = peers.Remove(peer);
            peer.Close();
            if (removed && listener != null)
                Raise(ClientDisconnected, new object[] { this, EventArgs.Empty });
        }

        private static object[] Receive(TcpClient peer)
        {
            return (object[])new BinaryFormatter().Deserialize(peer.GetStream());
        }

        private static void Send(TcpClient peer, string key, object value)
        {
            try
            {
                new BinaryFormatter().Serialize(peer.GetStream(), new object[] { key, value });
            }
            catch (Exception)
            {
                // a lost peer is dropped by its reader
            }
        }
        #endregion
    }
}
