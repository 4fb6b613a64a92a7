/*
 * Places and ends calls to one target user through a Skype client and turns the client's call
 * status changes into events. Status callbacks are re-posted onto the owner's thread before any
 * event is raised. A target must be set and the client running before StartCall.
 */
using System;
using System.ComponentModel;
using Skype;

namespace MEdiaSpaceCore
{
    public class SkypeManager : IDisposable
    {
        public delegate void CallIncomingHandler();
        public delegate void CallConnectedHandler(bool talking);
        public delegate void CallingAvailableHandler(bool available);

        public event CallIncomingHandler CallIncoming;
        public event CallConnectedHandler CallConnected;
        public event CallingAvailableHandler CallingAvailable;

        private ISynchronizeInvoke owner;
        private SkypeClient client;
        private string targetusername = null;
        private bool istalking = false;

        public SkypeManager(ISynchronizeInvoke owner)
        {
            this.owner = owner;
            client = new SkypeClient();
            client.CallStatusChanged += new CallStatusHandler(client_CallStatusChanged);
        }

        #region Properties
        public string CurrentUsername
        {
            get { return client.CurrentUserHandle; }
        }

        public bool IsAvailable
        {
            get { return client.IsRunning; }
        }

        public string TargetUsername
        {
            get { return targetusername; }
            set { targetusername = value; }
        }

        public bool IsTalking
        {
            get { return istalking; }
        }
        #endregion

        #region Calls
        public void StartCall()
        {
            // Both checks throw before the client is used: the target first, then whether the
            // client is running.
            if (String.IsNullOrEmpty(targetusername)) throw new Exception("There is no one to call.");
            if (!IsAvailable) throw new Exception("Skype is unavailable.");
            client.PlaceCall(targetusername);
        }

        public void StopCall()
        {
            client.HangUp();
        }

        public void Dispose()
        {
            client.CallStatusChanged -= new CallStatusHandler(client_CallStatusChanged);
        }

        void client_CallStatusChanged(string handle, bool incoming, CallStatus status)
        {
            // Off the owner's thread, the handler queues itself there with the same arguments and
            // returns; the queued call passes this check. A null owner raises events on the
            // client's thread.
            if (owner != null && owner.InvokeRequired)
            {
                owner.BeginInvoke(new CallStatusHandler(client_CallStatusChanged), new object[] { handle, incoming, status });
                return;
            }
            // Ringing only announces incoming calls. Every other status sets the talking flag,
            // true only while the call is in progress, and reports it through CallConnected.
            if (status == CallStatus.Ringing)
            {
                if (incoming && CallIncoming != null) CallIncoming();
            }
            else
            {
                istalking = (status == CallStatus.InProgress);
                if (CallConnected != null) CallConnected(istalking);
            }
        }
        #endregion
    }
}
