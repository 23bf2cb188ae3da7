using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.Win32.SafeHandles;

namespace ValreRia.Core.Device
{
    /// <summary>
    /// Levels of the serial port's modem input lines, or, as the mask of OnStatusChange, the
    /// lines that changed.
    /// </summary>
    public struct ModemStatus
    {
        private readonly uint status;

        internal ModemStatus(uint status)
        {
            this.status = status;
        }

        public bool cts => (status & ComBase.MS_CTS_ON) != 0;
        public bool dsr => (status & ComBase.MS_DSR_ON) != 0;
        public bool rlsd => (status & ComBase.MS_RLSD_ON) != 0;
        public bool ring => (status & ComBase.MS_RING_ON) != 0;
    }

    /// <summary>
    /// A serial port watched for changes of its modem lines, after the CommBase library: Open
    /// starts a receive thread that calls OnStatusChange whenever CTS, DSR, RLSD or RING change,
    /// and the output lines are set through RTS, DTR and Break.
    /// </summary>
    public abstract class ComBase
    {
        const uint EV_CTS = 0x8, EV_DSR = 0x10, EV_RLSD = 0x20, EV_RING = 0x100;
        internal const uint MS_CTS_ON = 0x10, MS_DSR_ON = 0x20, MS_RING_ON = 0x40, MS_RLSD_ON = 0x80;
        const uint SETRTS = 3, CLRRTS = 4, SETDTR = 5, CLRDTR = 6, SETBREAK = 8, CLRBREAK = 9;

        [DllImport("kernel32.dll", SetLastError = true)]
        static extern bool SetCommMask(SafeFileHandle hFile, uint dwEvtMask);

        [DllImport("kernel32.dll", SetLastError = true)]
        static extern bool WaitCommEvent(SafeFileHandle hFile, out uint lpEvtMask, IntPtr lpOverlapped);

        [DllImport("kernel32.dll", SetLastError = true)]
        static extern bool GetCommModemStatus(SafeFileHandle hFile, out uint lpModemStat);

        [DllImport("kernel32.dll", SetLastError = true)]
        static extern bool EscapeCommFunction(SafeFileHandle hFile, uint dwFunc);

        private SafeFileHandle hPort;
        private Thread rxThread;

        /// <summary>
        /// Opens the port, e.g. "COM1:" (a trailing colon is dropped), and starts the receive
        /// thread. Returns false when the port cannot be opened, e.g. absent or in use.
        /// </summary>
        public bool Open(string port)
        {
            var handle = hid.CreateFile(@"\\.\" + port.TrimEnd(':'), hid.GENERIC_READ | hid.GENERIC_WRITE, 0, IntPtr.Zero, hid.OPEN_EXISTING, 0, IntPtr.Zero);
            if (handle.IsInvalid)
                return false;
            if (!SetCommMask(handle, EV_CTS | EV_DSR | EV_RLSD | EV_RING))
            {
                var error = new Win32Exception();
                handle.Dispose();
                throw error;
            }
            hPort = handle;
            rxThread = new Thread(ReceiveThread) { Name = "ComBaseRx", IsBackground = true };
            rxThread.Start();
            return true;
        }

        /// <summary>
        /// Clearing the event mask ends the pending WaitCommEvent, so the receive thread returns
        /// before the handle is closed. Does nothing when the port is not open.
        /// </summary>
        public void Close()
        {
            if (hPort == null)
                return;
            SetCommMask(hPort, 0);
            rxThread.Join();
            hPort.Dispose();
            hPort = null;
        }

        protected bool RTS { set => Escape(value ? SETRTS : CLRRTS); }
        protected bool DTR { set => Escape(value ? SETDTR : CLRDTR); }
        protected bool Break { set => Escape(value ? SETBREAK : CLRBREAK); }

        private void Escape(uint function)
        {
            if (!EscapeCommFunction(hPort, function))
                throw new Win32Exception();
        }

        /// <summary>
        /// Called on the receive thread with the lines that changed and the level of every line.
        /// </summary>
        protected virtual void OnStatusChange(ModemStatus mask, ModemStatus state) { }

        /// <summary>
        /// The lines start out as all clear, so the first report, right after opening, names only
        /// the lines already set; it is skipped when none is.
        /// </summary>
        private void ReceiveThread()
        {
            uint previous = 0;
            do
            {
                if (!GetCommModemStatus(hPort, out uint state))
                    return;
                uint changed = (state ^ previous) & (MS_CTS_ON | MS_DSR_ON | MS_RING_ON | MS_RLSD_ON);
                previous = state;
                if (changed != 0)
                {
                    try
                    {
                        OnStatusChange(new ModemStatus(changed), new ModemStatus(state));
                    }
                    catch (Exception e)
                    {
                        Logging.Log(Logging.Level.Basic, Logging.Topic.COMMDeviceError, "ComBase.ReceiveThread: " + e);
                    }
                }
            }
            while (WaitCommEvent(hPort, out uint events, IntPtr.Zero) && events != 0);
        }
    }
}
