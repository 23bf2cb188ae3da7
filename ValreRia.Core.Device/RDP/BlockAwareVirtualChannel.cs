/*
 * Wraps an RDP virtual channel stream so that callers exchange whole data blocks instead of raw
 * runs of bytes. Reads use one of two framings, chosen by ReceivesPduHeader. In the first, a block
 * arrives as chunks, each preceded by an 8-byte PDU header that carries the block's total length
 * and FIRST/LAST flags. In the second, a 4-byte length comes before the block, the same prefix
 * that PrefixWithLength builds for senders. Both paths go through ReadBlockAsync_Internal, which
 * keeps calling ReadAsync until the requested count is filled or a read yields zero bytes, so a
 * short result means the stream ended. Writes are serialized by a lock, and each finished write
 * raises DataSent.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using static System.Buffer;
namespace ValreRia.Core.Device.RDP
{
    internal class BlockAwareVirtualChannel : VirtualChannel
    {
        /// <summary>
        /// Arguments are what was being read, how many bytes arrived, and how many were expected.
        /// </summary>
        protected const string EndOfStreamMessageTemplate = "End of stream encountered while reading {0} — {1} of {2} bytes read.";

        public bool ReceivesPduHeader { get; set; }

        public event EventHandler<DataSentEventArgs> DataSent;
        /// <summary>
        /// Held across both Write and Flush so that blocks written from different threads cannot
        /// interleave their bytes on the channel.
        /// </summary>
        private object Writing = new object();
        public BlockAwareVirtualChannel() : base() { }
        /// <summary>
        /// A bufferSize of zero or less is replaced by the recommended size for the given pduHeader
        /// argument. The argument is used because the property is only assigned after the base
        /// constructor runs.
        /// </summary>
        public BlockAwareVirtualChannel(string channelName, uint sessionId = VirtualChannel.WTS_CURRENT_SESSION, FileAccess access = FileAccess.ReadWrite, int bufferSize = 0, bool async = true, bool pduHeader = false)
            : base(channelName, sessionId, access, bufferSize > 0 ? bufferSize : GetRecommendedBufferSize(pduHeader), async)
        {
            this.ReceivesPduHeader = pduHeader;
        }
        public BlockAwareVirtualChannel(SafeChannelHandle channel, FileAccess access = FileAccess.ReadWrite, int bufferSize = 0, bool async = true, bool pduHeader = false)
            : base(channel, access, bufferSize > 0 ? bufferSize : GetRecommendedBufferSize(pduHeader), async)
        {
            this.ReceivesPduHeader = pduHeader;
        }
        public int GetRecommendedBufferSize() => GetRecommendedBufferSize(ReceivesPduHeader);
        /// <summary>
        /// With headers, one buffer holds a full chunk plus its 8-byte header, so a single read can
        /// take a whole chunk as it arrives on the channel.
        /// </summary>
        public static int GetRecommendedBufferSize(bool pduHeader) => (pduHeader ? (8 + CHANNEL_CHUNK_LENGTH) : CHANNEL_CHUNK_LENGTH);

        public void Open(
            string channelName,
            uint sessionId = VirtualChannel.WTS_CURRENT_SESSION,
            FileAccess access = FileAccess.ReadWrite,
            int bufferSize = 0, // use recommended
            bool async = true)
        {
            if (IsDisposed)
                throw new ObjectDisposedException(typeof(BlockAwareVirtualChannel).FullName);

            // The default size here comes from the current ReceivesPduHeader, so that property
            // must be set before Open is called.
            base.Open_Internal(channelName, sessionId, access, bufferSize > 0 ? bufferSize : GetRecommendedBufferSize(), async);
        }

        public void Open(
            SafeChannelHandle channel,
            FileAccess access = FileAccess.ReadWrite,
            int bufferSize = 0, // use recommended
            bool async = true)
        {
            if (IsDisposed)
                throw new ObjectDisposedException(typeof(BlockAwareVirtualChannel).FullName);

            base.Open_Internal(channel, access, bufferSize > 0 ? bufferSize : GetRecommendedBufferSize(), async);
        }

        public void Write(byte[] buffer) => Write(buffer, 0, buffer.Length);
        public void Write(byte[] buffer, int offset, int count) => Write(CheckStreamIsOpen(), buffer, offset, count);
        /// <summary>
        /// Flushing after every write pushes the block out at once. DataSent is raised after the
        /// lock is released, so event handlers run without holding it.
        /// </summary>
        protected virtual void Write(FileStream stream, byte[] buffer, int offset, int count)
        {
            lock (Writing)
            {
                stream.Write(buffer, offset, count);
                stream.Flush();
            }
            OnDataSent(count);
        }

        /********************************************************************/

        // Note, the code cannot be inside ReadDataBlockAsync since async methods run
        // code until the first await synchronously. We need to execute this code on
        // a different thread, so we are wrapping it in another method.
        public Task<byte[]> ReadDataBlockAsync() => ReadDataBlockAsync(true);
        /// <summary>
        /// With true, the method re-enters itself with false through Task.Run, so even the
        /// synchronous start of the read runs on a pool thread. With false, it dispatches on the
        /// framing.
        /// </summary>
        internal Task<byte[]> ReadDataBlockAsync(bool onSeparateThread)
        {
            if (onSeparateThread)
                return Task.Run(() => ReadDataBlockAsync(false));

            return ReceivesPduHeader ? ReadPduBlockAsync() : ReadLengthBlockAsync();
        }

        private async Task<byte[]> ReadPduBlockAsync()
        {
            // RDP is limited to 1600 bytes per message only. Any larger message is chunked and needs to be
            // accompanied with its length. Use the PDU Header's Length property to determine the size of
            // the buffer to read.

            byte[] headerBuffer = new byte[8];
            // A null header means the stream ended cleanly before a new block began, and that is
            // passed to the caller as a null block.
            RDSAPI.CHANNEL_PDU_HEADER? header = await ReadPduHeader(headerBuffer);
            
            if (header == null)
                return null;
            
            uint length = header.Value.length;
            // The wire length is unsigned, and anything above int.MaxValue cannot size a .NET
            // array.
            if (length > int.MaxValue)
                throw new NotSupportedException(string.Format("Read PDU data block length {0} (0x{0:X}) is greater than the maximum supported length of {1} (0x{1:X}) bytes.", length, int.MaxValue));

            int count = (int)length;
            MemoryStream data = new MemoryStream();
            // Example with chunk length L and a block of 2L+100 bytes: the loop reads L bytes,
            // leaving L+100, then reads a middle header. It reads L more, leaving 100, then reads
            // a header and breaks. The final 100 bytes are read after the if/else.
            if (count > CHANNEL_CHUNK_LENGTH)
            {
                // > 1600 --> multiple chunks
                if (!header.Value.flags.HasFlag(RDSAPI.ChannelPDUFlag.CHANNEL_FLAG_FIRST) || header.Value.flags.HasFlag(RDSAPI.ChannelPDUFlag.CHANNEL_FLAG_LAST))
                    throw new IOException(string.Format("First PDU data block chunk is not marked as CHANNEL_FLAG_FIRST (0x1) in read PDU header (length={0}, flags=0x{1:X})", length, (uint)header.Value.flags));

                // Each pass reads one full chunk, then the header that precedes the next chunk,
                // reusing headerBuffer.
                for (;;)
                {
                    // Read data
                    int read = await ReadIntoStreamAsync(data, CHANNEL_CHUNK_LENGTH);
                    // ReadIntoStreamAsync returns fewer bytes than asked only when the stream has
                    // ended.
                    if (read < CHANNEL_CHUNK_LENGTH)
                        throw new EndOfStreamException(string.Format(EndOfStreamMessageTemplate, "PDU data block chunk data", read, CHANNEL_CHUNK_LENGTH));

                    count -= CHANNEL_CHUNK_LENGTH;

                    // Read Header
                    header = await ReadPduHeader(headerBuffer);

                    if (header == null)
                        throw new EndOfStreamException(string.Format(EndOfStreamMessageTemplate, "PDU data block chunk", 0, headerBuffer.Length));

                    // Every chunk header must repeat the total length declared by the first
                    // header.
                    if (header.Value.length != length)
                        throw new IOException(string.Format("Read subsequent PDU data block chunk header declares a different length from the first one: (length={0}, flags=0x{1:X}); expected length={2}", header.Value.length, (uint)header.Value.flags, length));

                    if (count > CHANNEL_CHUNK_LENGTH)
                    {
                        // > 1600 --> another chunk to read after this one
                        if (header.Value.flags.HasFlag(RDSAPI.ChannelPDUFlag.CHANNEL_FLAG_FIRST) || header.Value.flags.HasFlag(RDSAPI.ChannelPDUFlag.CHANNEL_FLAG_LAST))
                            throw new IOException(string.Format("Middle PDU data block chunk is not marked as CHANNEL_FLAG_MIDDLE (0x0) in read PDU header (length={0}, flags=0x{1:X})", length, (uint)header.Value.flags));
                    }
                    else // <= 1600 --> this is the last chunk
                        break;
                }

                // After the loop, header belongs to the final chunk, which must carry LAST and not
                // FIRST.
                if (header.Value.flags.HasFlag(RDSAPI.ChannelPDUFlag.CHANNEL_FLAG_FIRST) || !header.Value.flags.HasFlag(RDSAPI.ChannelPDUFlag.CHANNEL_FLAG_LAST))
                    throw new IOException(string.Format("Last PDU data block chunk is not marked as CHANNEL_FLAG_LAST (0x2) in read PDU header (length={0}, flags=0x{1:X})", length, (uint)header.Value.flags));
            }
            else if (length <= CHANNEL_CHUNK_LENGTH && !header.Value.flags.HasFlag(RDSAPI.ChannelPDUFlag.CHANNEL_FLAG_ONLY))
                throw new IOException(string.Format("Only PDU data block chunk is not marked as CHANNEL_FLAG_ONLY (0x3) in read PDU header (length={0}, flags=0x{1:X})", length, (uint)header.Value.flags));

            // Reads the remaining bytes: the whole block when it fits in one chunk, otherwise the
            // last chunk. A declared length of zero reads nothing and returns an empty array.
            int read2 = await ReadIntoStreamAsync(data, count);
            if (read2 < count)
                throw new EndOfStreamException(string.Format(EndOfStreamMessageTemplate, "last PDU data block chunk data", read2, count));

            return data.ToArray();
        }

        // Reads up to count bytes from the channel into the target stream, growing it
        // only as data actually arrives. Returns the number of bytes read.
        private async Task<int> ReadIntoStreamAsync(MemoryStream target, int count)
        {
            // With count zero the chunk is empty, the loop is skipped, and the method returns 0.
            byte[] chunk = new byte[Math.Min(count, CHANNEL_CHUNK_LENGTH)];
            int total = 0;
            while (total < count)
            {
                int wanted = Math.Min(chunk.Length, count - total);
                int read = await ReadBlockAsync_Internal(chunk, 0, wanted, false);
                target.Write(chunk, 0, read);
                total += read;
                // A short result from ReadBlockAsync_Internal means end of stream, so further
                // reads would return nothing.
                if (read < wanted)
                    break;
            }
            return total;
        }

        private async Task<RDSAPI.CHANNEL_PDU_HEADER?> ReadPduHeader(byte[] headerBuffer)
        {
            // Zero bytes marks a clean end between blocks and returns null. A partial header is
            // treated as a truncated stream.
            int read = await ReadBlockAsync_Internal(headerBuffer, 0, headerBuffer.Length, false);
            if (read == 0)
                return null;
            if (read < headerBuffer.Length)
                throw new EndOfStreamException(string.Format(EndOfStreamMessageTemplate, "PDU data block chunk header", read, headerBuffer.Length));

            // Bytes 0–3 hold the total length and bytes 4–7 the flags, both decoded in host byte
            // order by BitConverter.
            return new RDSAPI.CHANNEL_PDU_HEADER
            {
                length = BitConverter.ToUInt32(headerBuffer, 0),
                flags = (RDSAPI.ChannelPDUFlag)BitConverter.ToUInt32(headerBuffer, sizeof(uint))
            };
        }

        private async Task<byte[]> ReadLengthBlockAsync()
        {
            // All sends from the service to the client must be prefixed with 4 byte little
            // endian length identifying the number of bytes that follow as a single block.

            // Read the Length of the next block and allocate a buffer for the data
            byte[] buffer = new byte[sizeof(int)];
            int read = await ReadBlockAsync_Internal(buffer, 0, buffer.Length, false);
            if (read == 0) // the end of stream
                return null;
            if (read < buffer.Length)
                throw new EndOfStreamException(string.Format(EndOfStreamMessageTemplate, "data block length", read, buffer.Length));

            // Decoded by BitConverter in host byte order, matching how PrefixWithLength encodes
            // the length.
            int length = BitConverter.ToInt32(buffer, 0);
            if (length < 0)
                throw new IOException("Data block is prefixed with negative Length of " + length + " bytes.");

            // An empty block returns an empty array, which the caller can tell apart from the null
            // that signals end of stream.
            if (length == 0) // empty block
                return new byte[0];

            // Read the actual data from the channel
            MemoryStream data = new MemoryStream();
            read = await ReadIntoStreamAsync(data, length);
            if (read < length)
                throw new EndOfStreamException(string.Format(EndOfStreamMessageTemplate, "data block data", read, length));

            return data.ToArray();
        }

        /********************************************************************/

        // Note, the code cannot be inside ReadBlockAsync since async methods run
        // code until the first await synchronously. We need to execute this code on
        // a different thread, so we are wrapping it in another method.
        public Task<int> ReadBlockAsync(byte[] buffer)
        {
            if (buffer == null)
                throw new ArgumentNullException(nameof(buffer), "The Buffer must not be NULL.");

            // An empty buffer skips the read loop inside and completes with 0.
            return ReadBlockAsync_Internal(buffer, 0, buffer.Length, true);
        }
        public Task<int> ReadBlockAsync(byte[] buffer, int offset, int count)
        {
            if (buffer == null)
                throw new ArgumentNullException(nameof(buffer), "The Buffer must not be NULL.");
            if (offset < 0)
                throw new ArgumentOutOfRangeException(nameof(offset), "Must be non-negative.");
            if (count < 0)
                throw new ArgumentOutOfRangeException(nameof(count), "Must be non-negative.");
            // The long cast keeps the sum from wrapping negative. For example, offset int.MaxValue
            // plus count 1 would otherwise pass the check.
            if (offset + (long)count > buffer.Length)
                throw new ArgumentException("Offset (" + offset + ") plus Count (" + count + ") do not fit within the Buffer with Length " + buffer.Length + ".");

            // A zero count completes at once with 0 without touching the stream, so even an
            // unopened channel does not throw here.
            return (count > 0 ? ReadBlockAsync_Internal(buffer, offset, count, true) : Task.FromResult(0));
        }
        internal async Task<int> ReadBlockAsync_Internal(byte[] buffer, int offset, int count, bool onSeparateThread)
        {
            if (onSeparateThread)
                return await Task.Run(() => ReadBlockAsync_Internal(buffer, offset, count, false));

            int bytesRead = 0, read = 1;
            // read starts at 1 only to enter the loop. The loop stops when the count is filled or
            // a read returns 0.
            while (count > 0 && read != 0)
            {
                // Process this code on the same thread, otherwise this thread
                // would wait for the completion of the called code, even if we
                // are already off the main thread to begin with - no point to it.
                read = await ReadAsync(buffer, offset, count, false);
                
                offset += read;
                count -= read;
                bytesRead += read;
            }
            return bytesRead;
        }

        /********************************************************************/

        public Task<int> ReadAsync(byte[] buffer) => ReadAsync(buffer, 0, buffer.Length);
        /// <summary>
        /// The public overload moves the read to a pool thread only when count is below
        /// StreamBufferSize.
        /// </summary>
        public Task<int> ReadAsync(byte[] buffer, int offset, int count) => ReadAsync(buffer, offset, count, count < StreamBufferSize);
        internal Task<int> ReadAsync(byte[] buffer, int offset, int count, bool onSeparateThread)
        {
            // The stream is checked on the caller's thread, so a not-opened or disposed channel
            // throws before any Task.Run.
            FileStream stream = CheckStreamIsOpen();
            return onSeparateThread ? Task.Run(() => ReadAsync(stream, buffer, offset, count)) : ReadAsync(stream, buffer, offset, count);
        }
        protected virtual async Task<int> ReadAsync(FileStream stream, byte[] buffer, int offset, int count)
        {
            try
            {
                return await stream.ReadAsync(buffer, offset, count);
            }
            catch (OperationCanceledException) // read is terminated
            {
                // Cancellation is reported as zero bytes, which every caller above treats as end
                // of stream.
                return 0;
            }
        }

        /********************************************************************/


        public static byte[] PrefixWithLength(byte[] data)
        {
            if (data == null)
                throw new ArgumentNullException(nameof(data), "The Data array must not be NULL.");

            return PrefixWithLength_Internal(data, 0, data.Length);
        }
        public static byte[] PrefixWithLength(byte[] data, int offset, int count)
        {
            if (data == null)
                throw new ArgumentNullException(nameof(data), "The Data array must not be NULL.");
            if (offset < 0)
                throw new ArgumentOutOfRangeException(nameof(offset), "Must be non-negative.");
            if (count < 0)
                throw new ArgumentOutOfRangeException(nameof(count), "Must be non-negative.");
            if (offset + (long)count > data.Length)
                throw new ArgumentException("Offset (" + offset + ") plus Count (" + count + ") do not fit within the Data array with Length " + data.Length + ".");

            return PrefixWithLength_Internal(data, offset, count);
        }
        private static byte[] PrefixWithLength_Internal(byte[] data, int offset, int count)
        {
            // The result is 4 bytes of length followed by the data. For count 3 it is a 7-byte
            // array whose first four bytes encode 3 in host order.
            byte[] buffer = new byte[sizeof(int) + count];

            // Length
            BlockCopy(BitConverter.GetBytes(count), 0, buffer, 0, sizeof(int));

            // Actual data
            if (count > 0)
                BlockCopy(data, offset, buffer, sizeof(int), count);

            return buffer;
        }


        protected FileStream CheckStreamIsOpen()
        {
            FileStream stream = Stream;
            // A missing stream is reported as disposed if the channel was disposed, and otherwise
            // as never opened.
            if (stream is null)
                throw IsDisposed ? new ObjectDisposedException(typeof(BlockAwareVirtualChannel).FullName) : new InvalidOperationException("The Virtual Channel has not been opened.");
            return stream;
        }

        protected void OnDataSent(int byteCount) => DataSent?.Invoke(this, new DataSentEventArgs(byteCount));
    }

    public class DataSentEventArgs : EventArgs
    {
        public int ByteCount { get; private set; }
        public DataSentEventArgs(int byteCount) { ByteCount = byteCount; }
    }
}
