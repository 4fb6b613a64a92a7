/*
 * Moves one file's bytes through a single entry of an OfficeConnection, keyed by a '/'-separated
 * path. Sending stores { "office", bytes } under the key and waits on EntryChanged until that key
 * gets null (sent) or a string (refused). Receiving reads the entry, writes its second element
 * into the folder, stores null under the key and finishes at once.
 */
using System.IO;
using GroupLab.Networking;

namespace MEdiaSpaceCore
{
    public delegate void TransferStatusHandler(FileTransfer sender, string message);

    public class FileTransfer
    {
        private OfficeConnection conn;
        private string path;
        private FileInfo file;
        private DirectoryInfo folder;

        public event TransferStatusHandler StatusChanged;
        public event TransferStatusHandler Finished;

        public FileTransfer(OfficeConnection conn, string path, FileInfo file)
        {
            this.conn = conn;
            // path needs a trailing '/' for FileName to give back the bare name: "in/" and "a.txt"
            // make the key "in/a.txt".
            this.path = path + file.Name;
            this.file = file;
        }

        public FileTransfer(OfficeConnection conn, string path, DirectoryInfo folder)
        {
            this.conn = conn;
            this.path = path;
            this.folder = folder;
        }

        public string DictionaryPath
        {
            get { return path; }
        }

        public string FileName
        {
            // With no '/', LastIndexOf gives -1, so the whole key is returned.
            get { return path.Substring(path.LastIndexOf('/') + 1); }
        }

        public void Start()
        {
            if (file != null)
            {
                if (StatusChanged != null) StatusChanged(this, "Sending " + FileName + "...");
                // Subscribed before the entry is stored, so a change raised during the store is
                // not missed.
                conn.EntryChanged += new EntryChangedHandler(conn_EntryChanged);
                conn[path] = new object[] { "office", File.ReadAllBytes(file.FullName) };
            }
            else
            {
                if (StatusChanged != null) StatusChanged(this, "Receiving " + FileName + "...");
                object[] entry = (object[])conn[path];
                if (!folder.Exists) folder.Create();
                string target = Path.GetFullPath(Path.Combine(folder.FullName, Path.GetFileName(FileName)));
                File.WriteAllBytes(target, (byte[])entry[1]);
                conn[path] = null;
                End("saved to " + target);
            }
        }

        private void conn_EntryChanged(object sender, string key, object value)
        {
            if (key != path) return;
            // Any other value, such as an object[] entry, leaves the transfer waiting.
            if (value == null) End("sent");
            else if (value is string) End("refused: " + value);
        }

        private void End(string message)
        {
            conn.EntryChanged -= new EntryChangedHandler(conn_EntryChanged);
            if (Finished != null) Finished(this, message);
        }
    }
}
