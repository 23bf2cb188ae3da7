/*
 * Defines the binary wire format between server and client: each message starts with a six-byte
 * header of id, version and compatible version, followed by a body specific to its type. Sending
 * goes through PrepareToSend, which writes the header and then calls the subclass WriteData.
 * Receiving goes through ServerMessage.Parse or ClientMessage.Parse, which read the header, reject
 * versions the receiver cannot accept, and dispatch by id to the static Parse of the concrete
 * type, which reads the body. ServerHeartbeat is one such concrete server message.
 */
using System.IO;

namespace ValreRia.Core.Device.RDP
{
    // message body
    //-------------------------------------------------------------------------
    //|   MId   |     MV     |     CV     |             data              |
    //-------------------------------------------------------------------------
    // 2 bytes    2 bytes      2 bytes        variable length (may be zero)
    //
    //-------------------------------------------------------------------------
    // MId: MessageId: enum ClientMessageId /
    //                 enum ServerMessageId
    // MV:  MessageVersion: version of this message's data
    // CV:  CompatibilityVersion: earliest message version of the receiver
    //                            that accepts this MessageVersion
    // data: depends on message type

    public abstract class Message
    {
        /// <summary>
        /// Version of this message's body as the sender wrote it.
        /// </summary>
        public ushort MessageVersion;
        /// <summary>
        /// Oldest receiver version that can still read this message; CheckVersion compares it with
        /// the receiver's CurrentVersion.
        /// </summary>
        public ushort MinimumCompatibleVersion;

        /// <summary>
        /// Numeric id written first in the header; ServerMessage and ClientMessage supply it from
        /// their typed MessageId.
        /// </summary>
        protected abstract ushort _MessageId { get; }

        //---------------------------------------------------------------------

        protected abstract void WriteData(BinaryWriter writer);

        //---------------------------------------------------------------------

        protected virtual int DataLengthHighEstimate => 6 + 20; // save a bit of reallocation

        //---------------------------------------------------------------------

        protected Message(ushort messageVersion, ushort minimumCompatibleVersion)
        {
            // Concrete Parse methods replace these with the received values through an object
            // initializer after construction.
            MessageVersion = messageVersion;
            MinimumCompatibleVersion = minimumCompatibleVersion;
        }

        //---------------------------------------------------------------------

        public byte[] PrepareToSend()
        {
            // The capacity is 6 header bytes plus the subclass estimate, for example 6 + 3 = 9 for
            // ServerHeartbeat; with the default estimate of 26 it is 32. The stream grows if the
            // estimate is too low.
            using (var stream = new MemoryStream(6 + DataLengthHighEstimate))
            {
                // BinaryWriter writes each ushort as two bytes in little-endian order; only the
                // stream is disposed, not the writer.
                var writer = new BinaryWriter(stream);
                writer.Write(_MessageId);
                writer.Write(MessageVersion);
                writer.Write(MinimumCompatibleVersion);
                WriteData(writer);
                // ToArray copies only the bytes written, not the unused capacity.
                return stream.ToArray();
            }
        }

        //---------------------------------------------------------------------

        protected string VersionsToString => $"V{MessageVersion}/{MinimumCompatibleVersion}";

        //---------------------------------------------------------------------

        protected static ushort ReadData(BinaryReader reader, out ushort messageVersion, out ushort minimumCompatibleVersion)
        {
            // Reads in the same order PrepareToSend writes; input shorter than six bytes throws
            // EndOfStreamException.
            ushort messageId          = reader.ReadUInt16();
            messageVersion            = reader.ReadUInt16();
            minimumCompatibleVersion  = reader.ReadUInt16();
            return messageId;
        }

        //---------------------------------------------------------------------

        protected static void CheckVersion(System.Enum messageId, ushort currentVersion, ushort messageVersion, ushort minimumCompatibleVersion)
        {
            // Only the minimum compatible version decides: with CurrentVersion 0, a message marked
            // 2/0 is accepted and one marked 2/1 throws; the sender's MessageVersion appears only
            // in the error text.
            if (currentVersion < minimumCompatibleVersion)
                throw new System.NotImplementedException("Received " + messageId + " Message with unsupported Version " + messageVersion + "/" + minimumCompatibleVersion + ".");
        }

        //---------------------------------------------------------------------

        protected static int EstimateDataLength(string value, int nullCase = 1) => value == null ? nullCase : 1 + value.Length * 2;
    }

    //-------------------------------------------------------------------------

    public abstract class ServerMessage : Message
    {
        /// <summary>
        /// Each concrete server message returns a fixed id, and ServerMessage.Parse dispatches on
        /// the same values.
        /// </summary>
        public abstract ServerMessageId MessageId { get; }

        /// <summary>
        /// The typed id cast to ushort is what goes into the header.
        /// </summary>
        protected override ushort _MessageId => (ushort)MessageId;

        protected ServerMessage(ushort messageVersion, ushort minimumCompatibleVersion) : base(messageVersion, minimumCompatibleVersion)
        {}

        //---------------------------------------------------------------------

        // Parse server messages

        public static ServerMessage Parse(byte [] data)
        {
            // The reader is never disposed; the using on the stream closes it once parsing is
            // done.
            using (var stream = new MemoryStream(data))
                return Parse(stream);
        }

        //---------------------------------------------------------------------

        public static ServerMessage Parse(Stream stream)
        {
            // The new reader is not disposed, so the caller's stream stays open.
            return Parse(new BinaryReader(stream));
        }

        //---------------------------------------------------------------------

        public static ServerMessage Parse(BinaryReader reader)
        {
            // Casting a ushort to an enum never fails, so unknown ids reach the default case
            // instead of throwing here.
            var  
            messageId = (ServerMessageId)ReadData(reader, out var messageVersion, out var minimumCompatibleVersion);
            // Each case checks the version against the target type's CurrentVersion, then lets
            // that type read the rest of the body from the same reader, which sits just past the
            // header.
            switch (messageId)
            { 
                case ServerMessageId.Heartbeat:
                    CheckVersion(messageId, ServerHeartbeat.CurrentVersion, messageVersion, minimumCompatibleVersion);
                    return ServerHeartbeat.Parse(reader, messageId, messageVersion, minimumCompatibleVersion);
                case ServerMessageId.OpenDevice:
                    CheckVersion(messageId, OpenDeviceCommand.CurrentVersion, messageVersion, minimumCompatibleVersion);
                    return OpenDeviceCommand.Parse(reader, messageId, messageVersion, minimumCompatibleVersion);
                case ServerMessageId.CloseDevice:
                    CheckVersion(messageId, CloseDeviceCommand.CurrentVersion, messageVersion, minimumCompatibleVersion);
                    return CloseDeviceCommand.Parse(reader, messageId, messageVersion, minimumCompatibleVersion);
                case ServerMessageId.SetLEDState:
                    CheckVersion(messageId, SetLEDStateCommand.CurrentVersion, messageVersion, minimumCompatibleVersion);
                    return SetLEDStateCommand.Parse(reader, messageId, messageVersion, minimumCompatibleVersion);
                case ServerMessageId.SetLEDStateEx:
                    CheckVersion(messageId, SetLEDStateExCommand.CurrentVersion, messageVersion, minimumCompatibleVersion);
                    return SetLEDStateExCommand.Parse(reader, messageId, messageVersion, minimumCompatibleVersion);
                case ServerMessageId.CleanupAllLED:
                    CheckVersion(messageId, CleanupAllLEDCommand.CurrentVersion, messageVersion, minimumCompatibleVersion);
                    return CleanupAllLEDCommand.Parse(reader, messageId, messageVersion, minimumCompatibleVersion);
                case ServerMessageId.UpdateClient:
                    CheckVersion(messageId, UpdateClientCommand.CurrentVersion, messageVersion, minimumCompatibleVersion);
                    return UpdateClientCommand.Parse(reader, messageId, messageVersion, minimumCompatibleVersion);
                case ServerMessageId.UpdatedFiles:
                    CheckVersion(messageId, UpdatedFilesPackage.CurrentVersion, messageVersion, minimumCompatibleVersion);
                    return UpdatedFilesPackage.Parse(reader, messageId, messageVersion, minimumCompatibleVersion);
                case ServerMessageId.InfoExchange:
                    CheckVersion(messageId, InfoExchangeCommand.CurrentVersion, messageVersion, minimumCompatibleVersion);
                    return InfoExchangeCommand.Parse(reader, messageId, messageVersion, minimumCompatibleVersion);
                case ServerMessageId.AutoDetect:
                    CheckVersion(messageId, AutoDetectCommand.CurrentVersion, messageVersion, minimumCompatibleVersion);
                    return AutoDetectCommand.Parse(reader, messageId, messageVersion, minimumCompatibleVersion);

                case ServerMessageId.NIL:
                    // NIL is reported as a protocol error, separate from the
                    // NotImplementedException raised for ids with no case here.
                    throw new ProtocolException("Received ServerMessageId." + messageId + ".");
                default:
                    // Ids that exist in the enum but have no case here also end up in this branch.
                    throw new System.NotImplementedException("Received unknown (or not implemented) ServerMessageId: " + messageId + ".");
            }
        }

        //---------------------------------------------------------------------

        public override string ToString() => $"ServerMessage({MessageId} {VersionsToString})";
    }

    //-------------------------------------------------------------------------

    public abstract class ClientMessage : Message
    {
        /// <summary>
        /// Each concrete client message returns a fixed id, and ClientMessage.Parse dispatches on
        /// the same values.
        /// </summary>
        public abstract ClientMessageId MessageId { get; }

        protected override ushort _MessageId => (ushort)MessageId;

        protected ClientMessage(ushort messageVersion, ushort minimumCompatibleVersion) : base(messageVersion, minimumCompatibleVersion)
        {}

        //---------------------------------------------------------------------

        // Parse client messages

        public static ClientMessage Parse(byte [] data)
        {
            // The reader is never disposed; the using on the stream closes it once parsing is
            // done.
            using (var stream = new MemoryStream(data))
                return Parse(stream);
        }

        //---------------------------------------------------------------------

        public static ClientMessage Parse(Stream stream)
        {
            return Parse(new BinaryReader(stream));
        }

        //---------------------------------------------------------------------

        public static ClientMessage Parse(BinaryReader reader)
        {
            var  
            messageId = (ClientMessageId)ReadData(reader, out var messageVersion, out var minimumCompatibleVersion);
            // Same steps as the server dispatch, but against ClientMessageId and the response and
            // notification types.
            switch (messageId)
            { 
                case ClientMessageId.OpenDevice:
                    CheckVersion(messageId, OpenDeviceResponse.CurrentVersion, messageVersion, minimumCompatibleVersion);
                    return OpenDeviceResponse.Parse(reader, messageId, messageVersion, minimumCompatibleVersion);
                case ClientMessageId.DeviceMessage:
                    CheckVersion(messageId, DeviceMessageNotification.CurrentVersion, messageVersion, minimumCompatibleVersion);
                    return DeviceMessageNotification.Parse(reader, messageId, messageVersion, minimumCompatibleVersion);
                case ClientMessageId.DeviceError:
                    CheckVersion(messageId, DeviceErrorNotification.CurrentVersion, messageVersion, minimumCompatibleVersion);
                    return DeviceErrorNotification.Parse(reader, messageId, messageVersion, minimumCompatibleVersion);
                case ClientMessageId.DeviceState:
                    CheckVersion(messageId, DeviceStateNotification.CurrentVersion, messageVersion, minimumCompatibleVersion);
                    return DeviceStateNotification.Parse(reader, messageId, messageVersion, minimumCompatibleVersion);
                case ClientMessageId.UpdateClient:
                    CheckVersion(messageId, UpdateClientResponse.CurrentVersion, messageVersion, minimumCompatibleVersion);
                    return UpdateClientResponse.Parse(reader, messageId, messageVersion, minimumCompatibleVersion);
                case ClientMessageId.InfoExchange:
                    CheckVersion(messageId, InfoExchangeResponse.CurrentVersion, messageVersion, minimumCompatibleVersion);
                    return InfoExchangeResponse.Parse(reader, messageId, messageVersion, minimumCompatibleVersion);
                case ClientMessageId.AutoDetection:
                    CheckVersion(messageId, AutoDetectionResult.CurrentVersion, messageVersion, minimumCompatibleVersion);
                    return AutoDetectionResult.Parse(reader, messageId, messageVersion, minimumCompatibleVersion);

                case ClientMessageId.NIL:
                    throw new ProtocolException("Received ClientMessageId." + messageId + ".");
                default:
                    throw new System.NotImplementedException("Received unknown (or not implemented) ClientMessageId: " + messageId + ".");
            }
        }

        //---------------------------------------------------------------------

        public override string ToString() => $"ClientMessage({MessageId} {VersionsToString})";
    }

    //-------------------------------------------------------------------------

    // Server messages

    //-------------------------------------------------------------------------
    // ServerHeartbeat message body
    //-------------------------------------------------------------------------
    //   Status   |  OpenDevice  |
    //-------------------------------
    //  1 byte     2 bytes
    //
    //-------------------------------------------------------------------------
    // Status: enum HeartbeatStatus
    // OpenDevice: enum EnumDevices

    public class ServerHeartbeat : ServerMessage
    {
        /// <summary>
        /// Version written into sent heartbeats and compared by ServerMessage.Parse with the
        /// sender's minimum.
        /// </summary>
        public const ushort CurrentVersion = 0;
        /// <summary>
        /// Written as the minimum compatible version, so receivers at version 0 or later accept
        /// these heartbeats.
        /// </summary>
        public const ushort CompatibleFromVersion = 0;

        public HeartbeatStatus Status;
        public EnumDevices     OpenDevice;

        public override ServerMessageId MessageId => ServerMessageId.Heartbeat;

        /// <summary>
        /// Three body bytes: one for Status and two for OpenDevice.
        /// </summary>
        protected override int DataLengthHighEstimate => 1 + 2;

        //---------------------------------------------------------------------

        public ServerHeartbeat() : base(CurrentVersion, CompatibleFromVersion)
        {}

        //---------------------------------------------------------------------

        public ServerHeartbeat(EnumDevices openDevice) : this()
        {
            // This overload marks the heartbeat as having an open device; the default constructor
            // leaves both fields at their enum defaults.
            Status     = HeartbeatStatus.DeviceOpen;
            OpenDevice = openDevice;
        }

        //---------------------------------------------------------------------

        protected override void WriteData(BinaryWriter writer)
        {
            writer.Write((byte)Status);
            writer.Write((ushort)OpenDevice);
        }

        //---------------------------------------------------------------------

        // Parse ServerHeartbeat message

        public static new ServerHeartbeat Parse(BinaryReader reader, ServerMessageId messageId, ushort messageVersion, ushort minimumCompatibleVersion)
        {
            // Starts from the default constructor, then swaps in the received versions for the
            // current ones.
            var data = new ServerHeartbeat { MessageVersion = messageVersion, MinimumCompatibleVersion = minimumCompatibleVersion };
            data.Status = (HeartbeatStatus)reader.ReadByte();
            // OpenDevice is read only when Status is DeviceOpen; otherwise it keeps its default
            // value.
            if (data.Status == HeartbeatStatus.DeviceOpen)
                data.OpenDevice = (EnumDevices)reader.ReadUInt16();
            return data;
        }

        //---------------------------------------------------------------------

        public override string ToString() => $"ServerHeartbeat({(Status == HeartbeatStatus.DeviceOpen ? $"{OpenDevice} " : "")}{VersionsToString})";
    }
}
