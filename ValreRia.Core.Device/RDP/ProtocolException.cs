using System;
using System.IO;

namespace ValreRia.Core.Device.RDP
{
    /// <summary>
    /// A received message breaks the protocol.
    /// </summary>
    public class ProtocolException : Exception
    {
        public ProtocolException(string message) : base(message)
        {}
    }

    //-------------------------------------------------------------------------

    public static class BinaryWriterExtensions
    {
        /// <summary>
        /// The writer's position, for a later Seek back to it.
        /// </summary>
        public static int IntPosition(this BinaryWriter writer) => checked((int)writer.BaseStream.Position);
    }
}
