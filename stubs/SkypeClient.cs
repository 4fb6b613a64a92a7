// Stands in for the Skype desktop client, which is not installed on these machines.
using System;

namespace Skype
{
    public enum CallStatus { Ringing, InProgress, Finished }

    public delegate void CallStatusHandler(string handle, bool incoming, CallStatus status);

    public class SkypeClient
    {
        private string callhandle = null;
        private bool callincoming = false;

        public event CallStatusHandler CallStatusChanged;

        public string CurrentUserHandle
        {
            get { return Environment.UserName; }
        }

        public bool IsRunning
        {
            // Fixed at true in this stub, even though the desktop client it stands for may not be
            // running.
            get { return true; }
        }

        public void PlaceCall(string handle)
        {
            callhandle = handle;
            callincoming = false;
            OnCallStatus(CallStatus.Ringing);
            OnCallStatus(CallStatus.InProgress); // the far end answers at once
        }

        public void HangUp()
        {
            if (callhandle == null) return;
            OnCallStatus(CallStatus.Finished);
        }

        public void Ring(string handle)
        {
            callhandle = handle;
            callincoming = true;
            OnCallStatus(CallStatus.Ringing);
        }

        private void OnCallStatus(CallStatus status)
        {
            string handle = callhandle;
            if (status == CallStatus.Finished) callhandle = null;
            if (CallStatusChanged != null) CallStatusChanged(handle, callincoming, status);
        }
    }
}
