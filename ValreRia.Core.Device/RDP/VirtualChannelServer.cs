/*
 * Keeps one named BlockAwareVirtualChannel connected and exposes it through events. Connect opens
 * the channel and may write a greeting. It then starts a background loop that raises DataReceived
 * for each block, and enables a 100 ms timer that sends HeartbeatData once the channel has been
 * idle longer than HeartbeatInterval. Every write, heartbeat or not, pushes the next heartbeat
 * time forward through the channel's DataSent event. The read loop, the channel's Closed event,
 * Disconnect and Dispose all end in the private Disconnect. It detaches the channel before
 * disposing it, so a nested or later call finds no channel and raises nothing.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Threading.Tasks;
using System.Timers;

namespace ValreRia.Core.Device.RDP
{
    public class VirtualChannelServer : IDisposable
    {
        private TimeSpan _heartbeatInterval = TimeSpan.FromMilliseconds(1000);
        /// <summary>
        /// Starts at DateTime's default value, so when no greeting was written the first timer tick
        /// sends a heartbeat.
        /// </summary>
        DateTime NextHeartbeat;

        public string ChannelName { get; private set; }
        public byte[] HeartbeatData { get; set; }
        public TimeSpan HeartbeatInterval
        {
            get => _heartbeatInterval;
            set
            {
                if (value < TimeSpan.Zero)
                    throw new ArgumentOutOfRangeException(nameof(value), "Must be non-negative.");

                _heartbeatInterval = value;
            }
        }
        /// <summary>
        /// The tick sets the resolution: a heartbeat may go out up to one tick after it is due, and
        /// an interval of zero sends one on every tick.
        /// </summary>
        private System.Timers.Timer HeartbeatTimer = new System.Timers.Timer(100);

        public bool IsConnected => (Channel != null);
        /// <summary>
        /// Disposal is marked by Dispose nulling the timer, so this also reads true while the final
        /// Disconnect runs.
        /// </summary>
        public bool IsDisposed => (HeartbeatTimer == null);

        public event EventHandler<DataReceivedEventArgs> DataReceived;
        public event EventHandler<DisconnectedEventArgs> Disconnected;

        public uint ConnectSessionID { get; set; }
        public FileAccess ConnectAccess { get; set; }
        public int ConnectBufferSize { get; set; }
        public bool ConnectAsync { get; set; }
        public bool ConnectPduHeader { get; set; }

        internal BlockAwareVirtualChannel Channel { get; private set; }

        public VirtualChannelServer(string channelName,
            uint sessionId = VirtualChannel.WTS_CURRENT_SESSION,
            FileAccess access = FileAccess.ReadWrite,
            int bufferSize = 0, // use recommended
            bool async = true,
            bool pduHeader = false)
        {
            ChannelName = channelName;
            ConnectSessionID = sessionId;
            ConnectAccess = access;
            ConnectBufferSize = bufferSize;
            ConnectAsync = async;
            ConnectPduHeader = pduHeader;
            HeartbeatTimer.Elapsed += HeartbeatTimer_Elapsed;
        }

        /// <summary>
        /// Uses the settings saved by the constructor. A null greeting falls back to HeartbeatData.
        /// </summary>
        public bool Connect(byte[] greetingData = null)
            => Connect(ConnectSessionID, ConnectAccess, ConnectBufferSize, ConnectAsync, ConnectPduHeader, greetingData ?? HeartbeatData);
        public bool Connect(
            uint sessionID,
            FileAccess access,
            int bufferSize, // use recommended
            bool async,
            bool pduHeader,
            byte[] greetingData)
        {
            if (IsDisposed)
                throw new ObjectDisposedException(typeof(VirtualChannelServer).FullName);

            // An already open channel only gets the greeting. No second read loop is started.
            if (Channel != null && Channel.IsOpen)
            {
                if (greetingData != null && greetingData.Length > 0)
                    Channel.Write(greetingData);
                return true;
            }

            // ReceivesPduHeader is set before Open because Open derives the default buffer size
            // from it.
            Channel = new BlockAwareVirtualChannel() { ReceivesPduHeader = pduHeader };
            Channel.Closed += Channel_Closed;
            Channel.Open(ChannelName, sessionID, access, bufferSize, async);
            // Subscribed before the greeting write, so the greeting also counts as activity and
            // delays the first heartbeat.
            Channel.DataSent += Channel_DataSent;

            if (greetingData != null && greetingData.Length > 0)
            {
                try
                {
                    Channel.Write(greetingData);
                }
                catch (IOException exception)
                {
                    // Since the bridge has recently started shutting down, there may be a
                    // race condition where the remote session has already terminated the
                    // virtual channel but this process is not aware of this yet. In such
                    // a situation, just return false and give it enough time to terminate.
                    if (exception.HResult != -2147024895) // 0x80070001 = Incorrect function (system channel already closed)
                        throw;

                    // Unsubscribe from an event that is invoked when the stream is undergoing dispose:
                    Channel.Closed -= Channel_Closed;
                    Channel.Dispose();
                    Channel = null;
                    return false;
                }
            }

            // The timer and the read loop start only after the greeting has been written without
            // error.
            HeartbeatTimer.Enabled = true;

            // Not awaited. The loop reports its end through Disconnected.
            Task.Run(() => ChannelReadLoop());

            return true;
        }

        public void SendData(byte[] data)
        {
            // Copied to a local so that a concurrent Disconnect clearing Channel after the check
            // cannot cause a null call.
            BlockAwareVirtualChannel channel = Channel;
            if (channel is null)
                throw IsDisposed ? new ObjectDisposedException(typeof(VirtualChannelServer).FullName) : new InvalidOperationException("The Virtual Channel has not been opened.");

            channel.Write(data);
        }

        public void Disconnect() => Disconnect(DisconnectionReason.DisconnectCommand);
        void Disconnect(DisconnectionReason context, Exception exception = null)
        {
            // The timer is already null when called from Dispose.
            if (HeartbeatTimer != null)
                HeartbeatTimer.Enabled = false;

            BlockAwareVirtualChannel channel = Channel;
            // Cleared before Dispose so that a Closed event raised during disposal reaches this
            // method with no channel and raises no second Disconnected.
            Channel = null;
            if (channel != null)
            {
                try
                {
                    channel.Dispose();
                }
                catch { }
                Disconnected?.Invoke(this, new DisconnectedEventArgs(context, exception));
            }
        }

        public void Dispose()
        {
            // Nulling the timer first makes IsDisposed true, so Connect throws from here on.
            HeartbeatTimer?.Dispose();
            HeartbeatTimer = null;

            Disconnect(DisconnectionReason.Dispose);
        }

        async Task ChannelReadLoop()
        {
            // The default reason remains when the loop ends by exception; the exception is passed
            // along with it.
            DisconnectionReason context = DisconnectionReason.CommunicationError;
            Exception exception = null;
            BlockAwareVirtualChannel channel = Channel;
            if (channel is null)
                return;

            try
            {
                for (byte[] buffer; ;)
                {
                    // Each call yields one whole block, or null once the stream has ended.
                    buffer = await channel.ReadDataBlockAsync();
                    if (buffer is null)
                    {
                        context = DisconnectionReason.EndOfStream;
                        break;
                    }

                    if (OnDataReceived(buffer)) // returns true to stop reading the channel
                    {
                        context = DisconnectionReason.DataReceivedCanceled;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                exception = ex;
            }

            // Only the loop of the current channel may disconnect; a loop left over from an
            // earlier connection ends quietly.
            if (ReferenceEquals(Channel, channel))
                Disconnect(context, exception);
        }

        private void HeartbeatTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // A heartbeat goes out only when data is set and no write has happened within the last
            // HeartbeatInterval.
            if (HeartbeatData != null && HeartbeatData.Length != 0 && DateTime.Now > NextHeartbeat)
                SendData(HeartbeatData);
        }

        private void Channel_DataSent(object sender, DataSentEventArgs e)
        {
            NextHeartbeat = DateTime.Now + HeartbeatInterval;
        }

        private void Channel_Closed(object sender, EventArgs e)
        {
            Disconnect(DisconnectionReason.ChannelClosed);
        }

        /// <summary>
        /// Every handler receives the same event args, so any one of them setting Cancel stops the
        /// read loop. With no handlers, reading simply continues.
        /// </summary>
        protected bool OnDataReceived(byte[] data)
        {
            EventHandler<DataReceivedEventArgs> h = DataReceived;
            if (h == null)
                return false;

            DataReceivedEventArgs e = new DataReceivedEventArgs(data);
            h(this, e);

            return e.Cancel;
        }
    }

    public class DataReceivedEventArgs : CancelEventArgs
    {
        public byte[] Data { get; private set; }
        public DataReceivedEventArgs(byte[] data) { Data = data; }
    }

    public class DisconnectedEventArgs : EventArgs
    {
        public DisconnectionReason Context { get; private set; }
        public Exception Exception { get; private set; }
        public DisconnectedEventArgs(DisconnectionReason context, Exception exception) { Context = context; Exception = exception; }
    }
}
