// Stands in for the Phidgets InterfaceKit library and board: a simulated 8-input, 8-output, 8-sensor board.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;

namespace GroupLab.Phidgets
{
    public delegate void BitStateChangeEventHandler(object sender, BitStateChangeEventArgs e);
    public delegate void IndexSensorChangeEventHandler(object sender, IndexSensorChangeEventArgs e);

    public class BitStateChangeEventArgs : EventArgs
    {
        public readonly int Index;
        public readonly bool State;
        public BitStateChangeEventArgs(int index, bool state) { Index = index; State = state; }
    }

    public class IndexSensorChangeEventArgs : EventArgs
    {
        public readonly int Index;
        public readonly int Value;
        public IndexSensorChangeEventArgs(int index, int value) { Index = index; Value = value; }
    }

    public class BitState
    {
        private InterfaceKit owner;
        private int index;
        private bool output, state;

        internal BitState(InterfaceKit owner, int index, bool output) { this.owner = owner; this.index = index; this.output = output; }

        public bool State
        {
            get { return state; }
            set
            {
                if (state == value) return;
                state = value;
                owner.OnBitChange(output, index, value);
            }
        }
    }

    public class Sensor
    {
        private InterfaceKit owner;
        private int index, value;

        internal Sensor(InterfaceKit owner, int index) { this.owner = owner; this.index = index; }

        public int Value
        {
            get { return value; }
            set
            {
                value = Math.Max(0, Math.Min(1000, value));
                if (this.value == value) return;
                this.value = value;
                owner.OnSensorChange(index, value);
            }
        }
    }

    public class InterfaceKit : Component
    {
        /// <summary>
        /// The serial is fixed at 1 in this stub, where a real board reports its own; a
        /// FilterSerialNumbers list without 1 keeps the stub from attaching.
        /// </summary>
        private const int serial = 1;
        private volatile bool autoattach;
        private bool attached;
        private List<int> filterserialnumbers = new List<int>();
        private BitState[] inputs = new BitState[8], outputs = new BitState[8];
        private Sensor[] sensors = new Sensor[8];

        public event EventHandler Attach, Detach;
        public event BitStateChangeEventHandler InputChange, OutputChange;
        public event IndexSensorChangeEventHandler SensorChange;

        public InterfaceKit()
        {
            for (int i = 0; i < 8; i++)
            {
                inputs[i] = new BitState(this, i, false);
                outputs[i] = new BitState(this, i, true);
                sensors[i] = new Sensor(this, i);
            }
        }

        #region Properties
        public bool AutoAttach
        {
            get { return autoattach; }
            set
            {
                autoattach = value;
                if (value)
                    new Thread(new ThreadStart(AttachBoard)) { IsBackground = true }.Start();
                else
                    SetAttached(false);
            }
        }

        public bool Attached { get { return attached; } }
        public List<int> FilterSerialNumbers { get { return filterserialnumbers; } }
        public BitState[] Inputs { get { return inputs; } }
        public BitState[] Outputs { get { return outputs; } }
        public Sensor[] Sensors { get { return sensors; } }
        #endregion

        #region Board
        /// <summary>
        /// In this stub the board attaches half a second after AutoAttach is set, with no device
        /// present, whereas the Phidgets library attaches only when a matching board is connected.
        /// </summary>
        private void AttachBoard()
        {
            Thread.Sleep(500); // callers subscribe after setting AutoAttach
            if (autoattach && (filterserialnumbers.Count == 0 || filterserialnumbers.Contains(serial)))
                SetAttached(true);
        }

        private void SetAttached(bool value)
        {
            lock (inputs)
            {
                if (attached == value) return;
                attached = value;
            }
            EventHandler handler = value ? Attach : Detach;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        internal void OnBitChange(bool output, int index, bool state)
        {
            BitStateChangeEventHandler handler = output ? OutputChange : InputChange;
            if (handler != null) handler(this, new BitStateChangeEventArgs(index, state));
        }

        internal void OnSensorChange(int index, int value)
        {
            if (SensorChange != null) SensorChange(this, new IndexSensorChangeEventArgs(index, value));
        }

        protected override void Dispose(bool disposing)
        {
            AutoAttach = false;
            base.Dispose(disposing);
        }
        #endregion
    }
}
