// Stand-in for GroupLab.Networking's DictionaryMonitor: the shared entries and their values, kept current.
using System;
using System.Collections;
using System.Windows.Forms;

namespace GroupLab.Networking
{
    public class DictionaryMonitor : Form
    {
        private SharedDictionary dict;
        private ListView lvEntries = new ListView();

        public DictionaryMonitor(SharedDictionary dict)
        {
            this.dict = dict;
            Text = "Dictionary Monitor";
            lvEntries.Dock = DockStyle.Fill;
            lvEntries.View = View.Details;
            lvEntries.Columns.Add("Key", 160);
            lvEntries.Columns.Add("Value", 300);
            lvEntries.Sorting = SortOrder.Ascending;
            Controls.Add(lvEntries);
            foreach (string key in dict.Keys)
                dict_EntryChanged(dict, key, dict[key]);
            dict.EntryChanged += new EntryChangedHandler(dict_EntryChanged);
            FormClosed += new FormClosedEventHandler(DictionaryMonitor_FormClosed);
        }

        private void dict_EntryChanged(object sender, string key, object value)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EntryChangedHandler(dict_EntryChanged), new object[] { sender, key, value });
                return;
            }
            ListViewItem item = lvEntries.Items[key];
            if (value == null)
            {
                if (item != null) lvEntries.Items.Remove(item);
                return;
            }
            if (item == null)
            {
                item = lvEntries.Items.Add(key, key, 0);
                item.SubItems.Add("");
            }
            item.SubItems[1].Text = Describe(value);
        }

        private static string Describe(object value)
        {
            if (value is byte[])
                return "byte[" + ((byte[])value).Length + "]";
            if (!(value is Array))
                return value.ToString();
            string text = "";
            foreach (object element in (IEnumerable)value)
                text += (text == "" ? "" : ", ") + Describe(element);
            return "{ " + text + " }";
        }

        private void DictionaryMonitor_FormClosed(object sender, FormClosedEventArgs e)
        {
            dict.EntryChanged -= new EntryChangedHandler(dict_EntryChanged);
        }
    }
}
