/*
 * Device auto-detection travels over RDP as two messages. The server sends AutoDetectCommand,
 * which has an empty body, and the client answers with AutoDetectionResult. Each class writes its
 * body in WriteData and rebuilds it in a static Parse. Parse reads the fields in the same order
 * WriteData writes them, so the two must change together. Parse gets the message version numbers
 * as arguments and copies them into the new message.
 */
using System;
using System.IO;
using System.Linq;

namespace ValreRia.Core.Device.RDP
{
    /// <summary>
    /// Command from Server to Client: detect all connected devices. It has no data.
    /// </summary>
    public class AutoDetectCommand : ServerMessage
    {
        public const ushort CurrentVersion = 0;
        public const ushort CompatibleFromVersion = 0;
        public override ServerMessageId MessageId => ServerMessageId.AutoDetect;
        /// <summary>
        /// Zero matches the empty WriteData below.
        /// </summary>
        protected override Int32 DataLengthHighEstimate => 0;
        public AutoDetectCommand() : base(CurrentVersion, CompatibleFromVersion) { }
        protected override void WriteData(BinaryWriter writer) { }
        public static AutoDetectCommand Parse(BinaryReader reader, ServerMessageId messageId, UInt16 messageVersion, UInt16 minimumCompatibleVersion)
        {
            // Reads nothing from the reader, since the body is empty; only the passed-in versions
            // are kept.
            return new AutoDetectCommand() { MessageVersion = messageVersion, MinimumCompatibleVersion = minimumCompatibleVersion };
        }
        public override string ToString() => "AutoDetectCommand(" + VersionsToString + ")";
    }

    //-------------------------------------------------------------------------
    // AutoDetectionResult message body
    //-------------------------------------------------------------------------
    //  Elapsed | n | Detected×n | m | CantOpen×m | k | (Device, LFH, Derived)×k |
    //-------------------------------------------------------------------------
    //  8 bytes  2    2 bytes each 2    2 bytes each 2    2 + 4 + 2 bytes each
    //
    //-------------------------------------------------------------------------
    // Elapsed: TimeSpan ticks; devices: enum EnumDevices

    /// <summary>
    /// Notification from Client to Server: the answer to an AutoDetectCommand.
    /// </summary>
    public class AutoDetectionResult : ClientMessage
    {
        public const ushort CurrentVersion = 0;
        public const ushort CompatibleFromVersion = 0;
        public TimeSpan Elapsed;
        public EnumDevices[] DetectedDevices;
        public EnumDevices[] DetectedButCantOpen;
        public Tuple<EnumDevices, int, EnumDevices>[] LfhDetections;
        public override ClientMessageId MessageId => ClientMessageId.AutoDetection;
        /// <summary>
        /// 14 is the 8 tick bytes plus the three 2-byte counts. For example, 3 detected, 1
        /// unopenable and 2 LFH entries give 14 + 2 × 4 + 8 × 2 = 38, exactly what WriteData
        /// writes.
        /// </summary>
        protected override Int32 DataLengthHighEstimate => 14 + 2 * (DetectedDevices.Length + DetectedButCantOpen.Length) + 8 * LfhDetections.Length;
        public AutoDetectionResult(TimeSpan elapsed, EnumDevices[] detectedDevices, EnumDevices[] detectedButCantOpen, Tuple<EnumDevices, int, EnumDevices>[] lfhDetections)
            : this()
        {
            Elapsed = elapsed;
            DetectedDevices = detectedDevices;
            DetectedButCantOpen = detectedButCantOpen;
            LfhDetections = lfhDetections;
        }
        /// <summary>
        /// Parse fills the fields through an object initializer on this constructor. The public
        /// constructor chains here so both paths set the versions.
        /// </summary>
        private AutoDetectionResult() : base(CurrentVersion, CompatibleFromVersion) { }
        protected override void WriteData(BinaryWriter writer)
        {
            // Ticks go out as an 8-byte Int64, which Parse reads back with ReadInt64.
            writer.Write(Elapsed.Ticks);
            WriteDevices(writer, DetectedDevices);
            WriteDevices(writer, DetectedButCantOpen);
            writer.Write((ushort)LfhDetections.Length);
            foreach (var lfh in LfhDetections)
            {
                writer.Write((ushort)lfh.Item1);
                // Each entry is the device asked for (2 bytes), the LFH number as a 4-byte int,
                // and the derived device (2 bytes), 8 bytes in all.
                writer.Write(lfh.Item2);
                writer.Write((ushort)lfh.Item3);
            }
        }
        private static void WriteDevices(BinaryWriter writer, EnumDevices[] devices)
        {
            // The count comes first as two bytes, so the reader knows how many 2-byte devices
            // follow.
            writer.Write((ushort)devices.Length);
            foreach (var device in devices)
                writer.Write((ushort)device);
        }
        private static EnumDevices[] ReadDevices(BinaryReader reader)
            => Enumerable.Range(0, reader.ReadUInt16()).Select(i => (EnumDevices)reader.ReadUInt16()).ToArray();
        public static AutoDetectionResult Parse(BinaryReader reader, ClientMessageId messageId, UInt16 messageVersion, UInt16 minimumCompatibleVersion)
        {
            // Initializer assignments run in the order written, and Tuple.Create evaluates its
            // arguments left to right. The reads therefore follow the wire layout, and reordering
            // these lines would misparse the body.
            return new AutoDetectionResult()
            {
                MessageVersion = messageVersion,
                MinimumCompatibleVersion = minimumCompatibleVersion,
                Elapsed = TimeSpan.FromTicks(reader.ReadInt64()),
                DetectedDevices = ReadDevices(reader),
                DetectedButCantOpen = ReadDevices(reader),
                LfhDetections = Enumerable.Range(0, reader.ReadUInt16())
                    .Select(i => Tuple.Create((EnumDevices)reader.ReadUInt16(), reader.ReadInt32(), (EnumDevices)reader.ReadUInt16())).ToArray()
            };
        }
        /// <summary>
        /// Elapsed is cut to whole milliseconds. The can't-open part appears only when that list is
        /// non-empty, and each LFH entry adds "; device LFH number = derived".
        /// </summary>
        public override string ToString() =>
            "AutoDetectionResult(" + (int)Elapsed.TotalMilliseconds + " ms: " + string.Join(", ", DetectedDevices) +
            (DetectedButCantOpen.Length == 0 ? "" : "; can't open: " + string.Join(", ", DetectedButCantOpen)) +
            string.Concat(LfhDetections.Select(lfh => "; " + lfh.Item1 + " LFH " + lfh.Item2 + " = " + lfh.Item3)) + " " + VersionsToString + ")";
    }
}
