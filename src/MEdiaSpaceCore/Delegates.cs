/*
 * Declares callback signatures: most carry the decoded value of a changed connection entry or a
 * video frame, and two take a control or component, a member name and arguments.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MEdiaSpaceCore
{
    public delegate void StateUpdatedHandler(object sender, string settingkey);
    public delegate void ChatUpdatedHandler(string sender, string message);
    public delegate void SkypeUserUpdatedHandler(string username);
    public delegate void FileTransferRequestedHandler(string path);
    public delegate void TriggerHandler(bool istriggered);
    public delegate void PhoneLockedHandler(string user, bool locked);
    public delegate void FrameReceivedHandler(object sender, Bitmap frame);
    public delegate void ThreadSafeControlCallDelegate(Control control, string member, object[] parameters);
    public delegate void ThreadSafeComponentCallDelegate(Component control, string member, object[] parameters);
}
