/*
 * A fixed three-byte body carrying three log levels, one byte each. The order is Normal, Warnings,
 * Errors, and Parse reads the bytes back in that same order.
 */
using System.IO;

namespace ValreRia.Core.Device.RDP
{
    //-------------------------------------------------------------------------
    // LogLevels body
    //-------------------------------------------------------------------------
    //  Normal  | Warnings |  Errors  |
    //-------------------------------
    //  1 byte    1 byte     1 byte
    //
    //-------------------------------------------------------------------------
    // each: enum Logging.Level, the levels the client has to log with

    public struct LogLevels
    {
        public Logging.Level Normal;
        public Logging.Level Warnings;
        public Logging.Level Errors;

        public LogLevels(Logging.Level normal, Logging.Level warnings, Logging.Level errors)
        {
            Normal   = normal;
            Warnings = warnings;
            Errors   = errors;
        }

        public void WriteData(BinaryWriter writer)
        {
            // Each level is cast to a byte, so only values from 0 to 255 survive the round trip.
            writer.Write((byte)Normal);
            writer.Write((byte)Warnings);
            writer.Write((byte)Errors);
        }

        public static LogLevels Parse(BinaryReader reader)
            => new LogLevels((Logging.Level)reader.ReadByte(), (Logging.Level)reader.ReadByte(), (Logging.Level)reader.ReadByte());

        public override string ToString() => $"LogLevels({Normal}/{Warnings}/{Errors})";
    }
}
