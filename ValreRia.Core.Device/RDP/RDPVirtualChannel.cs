/*
 * Provides a process-wide, reference-counted endpoint over a named virtual channel that carries
 * line-delimited UTF-8 text. A caller takes a reference, calls Connect to open the channel and
 * start a background read loop, and sends with SendText or SendData. Each send writes under a lock
 * and flushes. The read loop cuts incoming bytes into lines, or into whole blocks ending in a
 * brace, and raises MessageReceived for each one. End of stream, a read error, a channel close,
 * Disconnect and Dispose all funnel into one private Disconnect. Because the channel is created
 * only in the constructor, an instance that has disconnected cannot reconnect.
 */
using ValreRia.Core.Device;
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;

namespace ValreRia.Core.Device.RDP
{
    public enum DisconnectionReason
    {
        Unspecified,
        DisconnectCommand,
        DataReceivedCanceled,
        EndOfStream,
        CommunicationError,
        ChannelClosed,
        Dispose
    }

    public class WebConnectorServer : IDisposable
    {
        /// <summary>
        /// The name passed to Channel.Open in Connect.
        /// </summary>
        public const string VirtualChannelName = "wbc";

        /// <summary>
        /// Set to null by Disconnect, after which sends throw InvalidOperationException from
        /// CheckStreamIsOpen.
        /// </summary>
        private VirtualChannel Channel;

        public event EventHandler<MessageReceivedEventArgs> MessageReceived;
        public event EventHandler<DisconnectedEventArgs> Disconnected;
        public class MessageReceivedEventArgs : EventArgs
        {
            public string Message;
            public DateTime Received;
            public MessageReceivedEventArgs(string message, DateTime received)
            {
                Message = message;
                Received = received;
            }
        }

        #region Singleton with reference count

        /// <summary>
        /// ReferenceCount counts GetInstanceReference calls that have not yet been matched by
        /// ReleaseInstance.
        /// </summary>
        private static WebConnectorServer TheInstance;
        private static uint ReferenceCount;

        /// <summary>
        /// Subscribing to Closed routes a channel-side close into Disconnect.
        /// </summary>
        private WebConnectorServer()
        {
            Channel = new VirtualChannel();
            Channel.Closed += Channel_Closed;
        }

        /// <summary>
        /// Counts before creating lazily: the first call makes the instance with count 1, and a
        /// second call returns the same object with count 2.
        /// </summary>
        public static WebConnectorServer GetInstanceReference()
        {
            ReferenceCount++;
            Logging.Log(Logging.Level.Tracing, Logging.Topic.RDPDevice, $"{nameof(WebConnectorServer)}.{nameof(GetInstanceReference)}: Increased ReferenceCount to {ReferenceCount}.");
            return TheInstance ?? (TheInstance = new WebConnectorServer());
        }

        /// <summary>
        /// With count 2, one release leaves 1. A second release reaches 0, clears TheInstance and
        /// disposes it. An object that is not TheInstance is disposed without touching the count.
        /// </summary>
        public void ReleaseInstance()
        {
            if (this != TheInstance)
            {
                Logging.Log(Logging.Level.Tracing, Logging.Topic.RDPDeviceWarning, $"{nameof(WebConnectorServer)}.{nameof(ReleaseInstance)}: Disposing instance unrelated to {nameof(TheInstance)}. {nameof(ReferenceCount)} remains {ReferenceCount}.");
                Dispose();
                return;
            }
            if (ReferenceCount == 0)
            {
                Logging.Log(Logging.Level.Tracing, Logging.Topic.RDPDeviceWarning, $"{nameof(WebConnectorServer)}.{nameof(ReleaseInstance)}: {nameof(ReferenceCount)} was already 0! Disposing {nameof(TheInstance)}.");
                TheInstance = null;
                Dispose();
                return;
            }
            if (--ReferenceCount == 0)
            {
                Logging.Log(Logging.Level.Tracing, Logging.Topic.RDPDevice, $"{nameof(WebConnectorServer)}.{nameof(ReleaseInstance)}: {nameof(ReferenceCount)} reached 0, disposing {nameof(TheInstance)}.");
                TheInstance = null;
                Dispose();
            }
            else
                Logging.Log(Logging.Level.Tracing, Logging.Topic.RDPDevice, $"{nameof(WebConnectorServer)}.{nameof(ReleaseInstance)}: Decreased {nameof(ReferenceCount)} to {ReferenceCount}.");
        }

        /// <summary>
        /// Clears the instance and the count regardless of outstanding references. Later
        /// ReleaseInstance calls on the old object take the unrelated-instance branch and dispose
        /// it again, which does nothing because its channel is already null.
        /// </summary>
        public static void ForceDisposeInstance()
        {
            var disposeThis = TheInstance;
            TheInstance = null;
            Logging.Log(Logging.Level.Tracing, Logging.Topic.RDPDevice, $"{nameof(WebConnectorServer)}.{nameof(ForceDisposeInstance)}: {(disposeThis == null ? $"The {nameof(WebConnectorServer)} instance does not exist" : $"Disposing the {nameof(WebConnectorServer)} instance")}, {(ReferenceCount == 0 ? $"{nameof(ReferenceCount)} is already 0" : $"setting {nameof(ReferenceCount)} from {ReferenceCount} to 0")}.");
            ReferenceCount = 0;
            disposeThis?.Dispose();
        }

        #endregion

        /// <summary>
        /// Returns true as soon as the open succeeds. The read loop is not awaited, so its failures
        /// arrive through Disconnected, not through this result.
        /// </summary>
        public bool Connect()
        {
            try
            {
                Channel.Open(VirtualChannelName, 0xFFFFFFFF, FileAccess.ReadWrite, 1600, true);
                Task.Run(() => ChannelReadLoop());
            }
            catch (Exception e)
            {
                Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceError, $"Failed to open virtual channel {VirtualChannelName}: " + e);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Serialises writes so bytes from concurrent sends do not interleave.
        /// </summary>
        private object Writing = new object();

        /// <summary>
        /// No line break is appended.
        /// </summary>
        public void SendText(string text)
        {
            SendData(Encoding.UTF8.GetBytes(text));
        }

        public void SendData(byte[] buffer)
        {
            SendData(buffer, 0, buffer.Length);
        }

        public void SendData(byte[] buffer, int offset, int count)
        {
            Write(CheckStreamIsOpen(), buffer, offset, count);
        }

        public void Disconnect()
        {
            Disconnect(DisconnectionReason.DisconnectCommand);
        }

        /// <summary>
        /// Leaves TheInstance and ReferenceCount untouched.
        /// </summary>
        public void Dispose()
        {
            Disconnect(DisconnectionReason.Dispose);
        }

        private FileStream CheckStreamIsOpen()
        {
            if (Channel?.Stream is not FileStream readStream)
                throw new InvalidOperationException("The Virtual Channel has not been opened.");
            return readStream;
        }

        private void Write(FileStream stream, byte[] buffer, int offset, int count)
        {
            lock (Writing)
            {
                // The flush after each write pushes every send out at once.
                stream.Write(buffer, offset, count);
                stream.Flush();
            }
        }

        private async Task ChannelReadLoop()
        {
            DisconnectionReason reason = DisconnectionReason.CommunicationError;
            Exception exception = null;
            try
            {
                // Receiving up to 1,600 bytes per transfer is the lowest and most efficient performance for this stream.
                // https://learn.microsoft.com/en-us/windows/win32/termserv/static-virtual-channels
                byte[] readBuffer = new byte[1600];
                var lineBuffer = new MemoryStream();

                bool carriageReturnRead = false;
                while (true)
                {
                    int bytesCount = await Channel.Stream.ReadAsync(readBuffer, 0, readBuffer.Length);
                    if (bytesCount == 0)
                    {
                        reason = DisconnectionReason.EndOfStream;
                        break;
                    }

                    // We split the buffer on line breaks.
                    int offset = 0; // Offset where the buffer start without the line break.
                    for (int i = 0; i < bytesCount; i++)
                    {
                        // The flag carries across reads, so a "\r" ending one read and a "\n"
                        // starting the next make one break. For example, "ab\r" yields "ab", and
                        // then "\ncd\n" skips the leading "\n" and yields "cd".
                        if (carriageReturnRead)
                        {
                            // Sometimes the stream gets split between \r and \n. In that case we want to ignore the \r suppress the line break.
                            carriageReturnRead = false;
                            if (readBuffer[i] == '\n')
                            {
                                offset++;
                                continue;
                            }
                        }

                        // Any lone "\r" or "\n" ends a line. So "a\n\nb" yields "a" and then an
                        // empty string, which still raises MessageReceived; only the pair "\r\n"
                        // collapses into one break.
                        if (readBuffer[i] == '\n' || readBuffer[i] == '\r')
                        {
                            // The \r and \n characters are skipped and not yielded.
                            int length = i - offset;
                            // A non-empty lineBuffer means this line began in an earlier read.
                            if (lineBuffer.Length == 0)
                                TextDataReceived(Encoding.UTF8.GetString(readBuffer, offset, length));
                            else
                            {
                                // Add the last input block to what we had buffered and yield it.
                                lineBuffer.Write(readBuffer, offset, length);
                                TextDataReceived(Encoding.UTF8.GetString(lineBuffer.ToArray()));
                                lineBuffer.SetLength(0);
                            }
                            offset = i + 1;

                            // Mark a suppression flag to check at the next block if this has been an end "\r\n" marker.
                            carriageReturnRead = readBuffer[i] == '\r';
                        }
                    }

                    // Check and yield what remains at the end.
                    if (offset == 0 && Encoding.UTF8.GetString(readBuffer, offset, bytesCount - offset).EndsWith("}"))
                    {
                        // In case the client doesn't support line breaks, we accept json data ending in "}" as a frame.
                        lineBuffer.Write(readBuffer, 0, bytesCount);
                        // This branch runs only when the read held no line break. Earlier buffered
                        // bytes are prepended, so a frame split over several reads is delivered
                        // whole once its last piece ends in "}". Otherwise, any bytes after the
                        // last break stay buffered for the next read.
                        TextDataReceived(Encoding.UTF8.GetString(lineBuffer.ToArray()));
                        lineBuffer.SetLength(0);
                    }
                    else if (offset < bytesCount)
                    {
                        // Buffered until the rest of its line or frame arrives.
                        lineBuffer.Write(readBuffer, offset, bytesCount - offset);
                    }
                }
            }
            catch (Exception e)
            {
                // The reason stays CommunicationError when the loop ends by exception.
                exception = e;
            }
            Disconnect(reason, exception);
        }

        private void TextDataReceived(string message)
        {
            if (message != null)
            {
                // Handlers run on the read-loop thread, and the next read waits until they return.
                DateTime received = DateTime.Now;
                MessageReceived?.Invoke(this, new(message, received));
            }
        }

        private void Channel_Closed(object sender, EventArgs e)
        {
            Disconnect(DisconnectionReason.ChannelClosed);
        }

        /// <summary>
        /// The channel is detached before disposing, so a nested or later call finds null and
        /// returns without raising Disconnected again. Exceptions from disposal are swallowed so
        /// the event still fires.
        /// </summary>
        private void Disconnect(DisconnectionReason context, Exception exception=null)
        {
            VirtualChannel disconnected = Channel;
            Channel = null;
            if (disconnected != null)
            {
                try
                {
                    disconnected.Dispose();
                }
                catch { }
                Disconnected?.Invoke(this, new DisconnectedEventArgs(context, exception));
            }
        }
    }
}
