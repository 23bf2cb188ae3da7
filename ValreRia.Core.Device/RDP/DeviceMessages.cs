/*
 * Defines the device-control messages sent over the RDP channel. Server messages open and close a
 * device and drive its LEDs, and client messages report the open result, device input, errors and
 * device state. Each class pairs a WriteData override that serializes its fields with a static
 * Parse that reads them back in the same order, so the two must always be changed together. Public
 * constructors chain to a private parameterless one that hands CurrentVersion and
 * CompatibleFromVersion to the base. Parse uses that private constructor too and then replaces
 * both version values with the ones passed in by its caller. Enums travel as fixed-width integers
 * and strings as BinaryWriter length-prefixed strings.
 */
using System;
using System.Linq;
using System.IO;
using System.IO.Compression;
using ValreRia.Core;

namespace ValreRia.Core.Device.RDP
{
    /// <summary>
    /// Command from Server to Client
    /// </summary>
    public class OpenDeviceCommand : ServerMessage
    {
        /// <summary>
        /// These version numbers reach the base constructor for every instance built through a
        /// public constructor; Parse overwrites them with the received values.
        /// </summary>
        public const ushort CurrentVersion = 1;
        public const ushort CompatibleFromVersion = 0;
        /// <summary>
        /// Sent as a ushort, so only values up to 65535 survive the round trip.
        /// </summary>
        public EnumDevices Device;
        public ushort HeartBeatMs;
        /// <summary>
        /// Serialized by its own WriteData, between the heartbeat and the flag byte.
        /// </summary>
        public LogLevels LogLevels;
        /// <summary>
        /// Holds UseSdk and, on the wire, the COMPortIsNull marker, which WriteData recomputes from
        /// COMPort every time it runs.
        /// </summary>
        public OpenDeviceCommandFlags Flags;
        /// <summary>
        /// Set as a side effect of WriteData to the local time of serialization, and restored by
        /// Parse from the wire.
        /// </summary>
        public DateTime Sent;
        public string COMPort;
        public override ServerMessageId MessageId => ServerMessageId.OpenDevice;
        public Boolean UseSdk
        {
            get => Flags.HasFlag(OpenDeviceCommandFlags.UseSdk);
            // Sets or clears only the UseSdk bit and leaves the other flags as they were; the byte
            // cast matches the single byte that WriteData sends.
            set => Flags = (OpenDeviceCommandFlags)((byte)(value ? Flags | OpenDeviceCommandFlags.UseSdk : Flags & ~OpenDeviceCommandFlags.UseSdk));
        }
        /// <summary>
        /// The constant covers the fixed-size fields; the optional COM port string is estimated
        /// separately.
        /// </summary>
        protected override Int32 DataLengthHighEstimate => 16 + Message.EstimateDataLength(COMPort, 0);
        /// <param name="useDevice">The device that the client should use, e.g. SpeechMike.</param>
        /// <param name="heartBeatMs">Interval in milliseconds in which Windows will check with the client
        /// to find out if it's 'still alive'. If the checks then aren't answered, Windows will close
        /// the client and stop the RDP session.
        /// If you don't have any kind of value in mind, specify 0 at the moment. Then some default will kick in.
        /// </param>
        public OpenDeviceCommand(EnumDevices useDevice, ushort heartBeatMs) : 
            this(useDevice, (OpenDeviceCommandFlags)0, null, heartBeatMs) { }
        /// <param name="useDevice">The device that the client should use, as in SpeechMike.</param>
        public OpenDeviceCommand(EnumDevices useDevice, ushort heartBeatMs, Logging.Level logLevel) : 
            this(useDevice, (OpenDeviceCommandFlags)0, null, heartBeatMs, logLevel) { }
        /// <summary>
        /// Overloads without a COM port pass null, which WriteData later turns into the
        /// COMPortIsNull flag; overloads without flags pass zero flags.
        /// </summary>
        public OpenDeviceCommand(EnumDevices useDevice, ushort heartBeatMs, Logging.Level logLevel, Logging.Level warningsLogLevel, Logging.Level errorsLogLevel) : 
            this(useDevice, (OpenDeviceCommandFlags)0, null, heartBeatMs, logLevel, warningsLogLevel, errorsLogLevel) { }
        public OpenDeviceCommand(EnumDevices useDevice, string comPort, ushort heartBeatMs) :
            this(useDevice, (OpenDeviceCommandFlags)0, comPort, heartBeatMs) { }
        public OpenDeviceCommand(EnumDevices useDevice, string comPort, ushort heartBeatMs, Logging.Level logLevel) :
            this(useDevice, (OpenDeviceCommandFlags)0, comPort, heartBeatMs, logLevel) { }
        public OpenDeviceCommand(EnumDevices useDevice, string comPort, ushort heartBeatMs, Logging.Level logLevel, Logging.Level warningsLogLevel, Logging.Level errorsLogLevel) :
            this(useDevice, (OpenDeviceCommandFlags)0, comPort, heartBeatMs, logLevel, warningsLogLevel, errorsLogLevel) { }

        public OpenDeviceCommand(EnumDevices useDevice, OpenDeviceCommandFlags flags, ushort heartBeatMs) : 
            this(useDevice, flags, null, heartBeatMs) { }
        /// <param name="useDevice">The device that the client should use, as in SpeechMike.</param>
        public OpenDeviceCommand(EnumDevices useDevice, OpenDeviceCommandFlags flags, ushort heartBeatMs, Logging.Level logLevel) : 
            this(useDevice, flags, null, heartBeatMs, logLevel) { }
        public OpenDeviceCommand(EnumDevices useDevice, OpenDeviceCommandFlags flags, ushort heartBeatMs, Logging.Level logLevel, Logging.Level warningsLogLevel, Logging.Level errorsLogLevel) : 
            this(useDevice, flags, null, heartBeatMs, logLevel, warningsLogLevel, errorsLogLevel) { }
        /// <summary>
        /// With no log level given, Logging.LogLevel, WarningsLogLevel and ErrorsLogLevel are read
        /// when the command is constructed, not when it is sent.
        /// </summary>
        public OpenDeviceCommand(EnumDevices useDevice, OpenDeviceCommandFlags flags, string comPort, ushort heartBeatMs) :
            this(useDevice, flags, comPort, heartBeatMs, Logging.LogLevel, Logging.WarningsLogLevel, Logging.ErrorsLogLevel) { }
        /// <summary>
        /// A single log level is used for all three of general, warnings and errors.
        /// </summary>
        public OpenDeviceCommand(EnumDevices useDevice, OpenDeviceCommandFlags flags, string comPort, ushort heartBeatMs, Logging.Level logLevel) :
            this(useDevice, flags, comPort, heartBeatMs, logLevel, logLevel, logLevel) { }
        /// <summary>
        /// Every other constructor ends here; the private constructor runs first so the base gets
        /// the version numbers before the fields are filled.
        /// </summary>
        public OpenDeviceCommand(EnumDevices useDevice, OpenDeviceCommandFlags flags, string comPort, ushort heartBeatMs, Logging.Level logLevel, Logging.Level warningsLogLevel, Logging.Level errorsLogLevel)
            : this()
        {
            Device = useDevice;
            Flags = flags;
            COMPort = comPort;
            HeartBeatMs = heartBeatMs;
            LogLevels = new LogLevels(logLevel, warningsLogLevel, errorsLogLevel);
        }

        private OpenDeviceCommand() : base(CurrentVersion, CompatibleFromVersion) { }

        /// <summary>
        /// Wire layout: ushort device, ushort heartbeat, the LogLevels block, one flag byte, an
        /// Int64 timestamp, then the COM port string only when one is set; Parse reads in exactly
        /// this order.
        /// </summary>
        protected override void WriteData(BinaryWriter writer)
        {
            writer.Write((ushort)Device);
            writer.Write(HeartBeatMs);
            LogLevels.WriteData(writer);
            // Clears COMPortIsNull, sets it again only when COMPort is null, stores the result
            // back in Flags and writes it as one byte. For example, UseSdk with a null port goes
            // out as UseSdk|COMPortIsNull, while UseSdk with port "COM3" goes out as UseSdk alone.
            writer.Write((byte)(Flags = (OpenDeviceCommandFlags)((byte)Flags & ~(byte)OpenDeviceCommandFlags.COMPortIsNull) | (COMPort == null ? OpenDeviceCommandFlags.COMPortIsNull : 0)));
            if(COMPort != null)
            {
                // The eight placeholder bytes reserved here end up holding the timestamp. After
                // the string is written the writer seeks back to this position and the final write
                // of Sent fills them, so on the wire the timestamp comes before the string.
                Int32 comPortWritePos = writer.IntPosition();
                writer.Write((Int64)0);             // We don't know this yet and need to fill it in later, but we have a specified length and we should write the proper length.
                writer.Write(COMPort);
                // After this seek the writer's position ends just past the timestamp rather than
                // past the string, so any field added after the timestamp in this method would
                // overwrite the string's bytes.
                writer.Seek(comPortWritePos, SeekOrigin.Begin);
            }
            // With a null COM port there is no placeholder and the timestamp is simply appended;
            // either way it directly follows the flag byte.
            writer.Write((Sent = DateTime.Now).ToBinary());
        }
        /// <summary>
        /// The messageId argument is not read.
        /// </summary>
        public static OpenDeviceCommand Parse(BinaryReader reader, ServerMessageId messageId, UInt16 messageVersion, UInt16 minimumCompatibleVersion)
        {
            OpenDeviceCommand result = new OpenDeviceCommand() { MessageVersion = messageVersion, MinimumCompatibleVersion = minimumCompatibleVersion };
            result.Device = (EnumDevices)reader.ReadUInt16();
            result.HeartBeatMs = reader.ReadUInt16();
            result.LogLevels = LogLevels.Parse(reader);
            // The flag byte must be read before the string because it decides whether a string
            // follows; the timestamp sits between them, as WriteData leaves it.
            result.Flags = (OpenDeviceCommandFlags)reader.ReadByte();
            result.Sent = DateTime.FromBinary(reader.ReadInt64());
            if (!result.Flags.HasFlag(OpenDeviceCommandFlags.COMPortIsNull))
                result.COMPort = reader.ReadString();
            return result;
        }
        /// <summary>
        /// The COM port and the heartbeat are shown only when set; a heartbeat of 0 is left out.
        /// </summary>
        public override string ToString() =>
            "OpenDeviceCommand(" + Device.ToString() + 
            (COMPort == null ? "" : ", \"" + COMPort + "\"") + 
            (HeartBeatMs == 0 ? "" : ", " + HeartBeatMs.ToString() + " ms") + 
            ", " + LogLevels.ToString() +" " + VersionsToString + ")";
    }
    /// <summary>
    /// Client message reporting the outcome of opening a device: which device was requested, which
    /// was opened, capability flags, and a response code with optional error text. It uses the same
    /// timestamp-before-string layout trick as OpenDeviceCommand.
    /// </summary>
    public class OpenDeviceResponse : ClientMessage
    {
        public const ushort CurrentVersion = 1;
        public const ushort CompatibleFromVersion = 0;
        public EnumDevices RegardingDevice;
        /// <summary>
        /// Sent as raw ticks and rebuilt with TimeSpan.FromTicks, so full tick precision is kept.
        /// </summary>
        public TimeSpan ServerToClient;
        /// <summary>
        /// The NoError, CantOpen and ErrorMessage parts are packed into a two-bit code by WriteData
        /// and unpacked by Parse; other bits pass through unchanged.
        /// </summary>
        public OpenDeviceResponseCode ResponseCode;
        public EnumDevices DeviceOpened;
        public OpenDeviceResponseFlags Flags;
        public DateTime Sent;
        public string ErrorMessage;

        public override ClientMessageId MessageId => ClientMessageId.OpenDevice;
        public Boolean IsLEDDevice => Flags.HasFlag(OpenDeviceResponseFlags.IsLEDDevice);
        public Boolean IsStatefulDevice => Flags.HasFlag(OpenDeviceResponseFlags.IsStatefulDevice);
        public Boolean IsSpMWirelessDevice => Flags.HasFlag(OpenDeviceResponseFlags.IsSpMWirelessDevice);
        public Boolean IsSpMDockableDevice => Flags.HasFlag(OpenDeviceResponseFlags.IsSpMDockableDevice);
        /// <summary>
        /// 25 is exactly the fixed fields WriteData writes, 2+8+1+2+4+8 for the requested device,
        /// ticks, code byte, opened device, flags and timestamp; the error text is estimated
        /// separately.
        /// </summary>
        protected override Int32 DataLengthHighEstimate => 25 + Message.EstimateDataLength(ErrorMessage, 1);


        /// <summary>
        /// DeviceOpened falls back to the requested device when not given, and the code defaults to
        /// NoError.
        /// </summary>
        public OpenDeviceResponse(EnumDevices regardingDevice, TimeSpan serverToClient, OpenDeviceResponseFlags flags, EnumDevices? deviceOpened = null, OpenDeviceResponseCode responseCode = OpenDeviceResponseCode.NoError)
            : this()
        {
            RegardingDevice = regardingDevice;
            ServerToClient = serverToClient;
            ResponseCode = responseCode;
            Flags = flags;
            DeviceOpened = deviceOpened ?? regardingDevice;
        }
        /// <summary>
        /// DeviceOpened and Flags keep their default zero values with this overload.
        /// </summary>
        public OpenDeviceResponse(EnumDevices regardingDevice, TimeSpan serverToClient, OpenDeviceResponseCode responseCode)
            : this()
        {
            RegardingDevice = regardingDevice;
            ServerToClient = serverToClient;
            ResponseCode = responseCode;
        }
        /// <summary>
        /// Always sets the code to ErrorMessage; DeviceOpened defaults to USB_DEVICE_NONE and Flags
        /// to None.
        /// </summary>
        public OpenDeviceResponse(EnumDevices regardingDevice, TimeSpan serverToClient, string errorMessage, EnumDevices deviceOpened = EnumDevices.USB_DEVICE_NONE, OpenDeviceResponseFlags flags = OpenDeviceResponseFlags.None)
            : this()
        {
            RegardingDevice = regardingDevice;
            ServerToClient = serverToClient;
            ResponseCode = OpenDeviceResponseCode.ErrorMessage;
            DeviceOpened = deviceOpened;
            Flags = flags;
            ErrorMessage = errorMessage;
        }
        private OpenDeviceResponse() : base(CurrentVersion, CompatibleFromVersion) { }

        /// <summary>
        /// Actual writing of data-fields onto a BinaryWriter.
        /// Must be overriden by derived classes.
        /// </summary>
        /// <param name="writer">BinaryWriter to write the fields onto.</param>
        protected override void WriteData(BinaryWriter writer)
        {
            writer.Write((ushort)RegardingDevice);
            writer.Write(ServerToClient.Ticks);
            // The bits of the three members are masked out of ResponseCode and a two-bit code is
            // ORed in. The codes are: CantOpen with ErrorMessage gives 0x03, CantOpen alone 0x02,
            // ErrorMessage alone 0x00, and neither 0x01.
            writer.Write((byte)(
                ((byte)ResponseCode & ~(byte)(OpenDeviceResponseCode.NoError | OpenDeviceResponseCode.CantOpen | OpenDeviceResponseCode.ErrorMessage))
                | (ResponseCode.HasFlag(OpenDeviceResponseCode.CantOpen) ? 
                    (ResponseCode.HasFlag(OpenDeviceResponseCode.ErrorMessage) ? 0x03 : 0x02) : 
                    (ResponseCode.HasFlag(OpenDeviceResponseCode.ErrorMessage) ? 0x00 : 0x01)
                  )
                ));
            writer.Write((ushort)DeviceOpened);
            writer.Write((uint)Flags);
            // Same placeholder trick as in OpenDeviceCommand: the timestamp written after the seek
            // lands in these eight bytes, which puts Sent before ErrorMessage on the wire, as
            // Parse expects.
            Int32 errorMessageWritePos = writer.IntPosition();
            writer.Write((Int64)0);             // We don't know this yet and need to fill it in later, but we have a specified length and we should write the proper length.
            // A null ErrorMessage is sent as an empty string, so a string is always present for
            // Parse to read.
            writer.Write(ErrorMessage ?? "");
            writer.Seek(errorMessageWritePos, SeekOrigin.Begin);
            // This leaves the writer just after the timestamp rather than after the string.
            writer.Write((Sent = DateTime.Now).ToBinary());
        }

        /// <summary>
        /// Object-initializer assignments run in written order, so the reads follow the wire order:
        /// device, ticks, code byte, opened device, flags, timestamp, error text.
        /// </summary>
        public static OpenDeviceResponse Parse(BinaryReader reader, ClientMessageId messageId, UInt16 messageVersion, UInt16 minimumCompatibleVersion)
        {
            OpenDeviceResponse result = new OpenDeviceResponse()
            {
                MessageVersion = messageVersion,
                MinimumCompatibleVersion = minimumCompatibleVersion,
                RegardingDevice = (EnumDevices)reader.ReadUInt16(),
                ServerToClient = TimeSpan.FromTicks(reader.ReadInt64()),
                ResponseCode = (OpenDeviceResponseCode)reader.ReadByte(),
                DeviceOpened = (EnumDevices)reader.ReadUInt16(),
                Flags = (OpenDeviceResponseFlags)reader.ReadUInt32(),
                Sent = DateTime.FromBinary(reader.ReadInt64()),
                ErrorMessage = reader.ReadString().NullIfEmpty()
            };
            // Undoes WriteData's two-bit code on the raw value read. Code 0 ORs in ErrorMessage,
            // code 1 XORs CantOpen, code 2 XORs CantOpen|ErrorMessage, and code 3 is left as read.
            // For example, a response written with CantOpen alone arrives with low bits 0x02 and
            // takes the third branch.
            switch((Byte)result.ResponseCode & 0x03)
            {
                case 0x00: result.ResponseCode |= OpenDeviceResponseCode.ErrorMessage; break;
                case 0x01: result.ResponseCode ^= OpenDeviceResponseCode.CantOpen; break;
                case 0x02: result.ResponseCode ^= OpenDeviceResponseCode.CantOpen | OpenDeviceResponseCode.ErrorMessage; break;
            }
            return result;
        }
        /// <summary>
        /// When CantOpen is set, only the code is shown, plus the quoted text if ErrorMessage is
        /// also set. Otherwise the opened device and its capability flags are listed, with docking
        /// shown only for wireless devices.
        /// </summary>
        public override string ToString() =>
            "OpenDeviceResponse(" + RegardingDevice.ToString() + ": " + ResponseCode.ToString() + (ResponseCode.HasFlag(OpenDeviceResponseCode.CantOpen) ? 
                (ResponseCode.HasFlag(OpenDeviceResponseCode.ErrorMessage) ? " \"" + ErrorMessage + "\"" : "") :
                "; " + DeviceOpened.ToString() + " (" + (IsLEDDevice ? "is" : "no") + " LED Device, " + (IsStatefulDevice ? "" : "not ") + "Stateful, " + (IsSpMWirelessDevice ? "Wireless, " + (IsSpMDockableDevice ? "" : "not") + "Dockable" : "not Wireless") + ")") + " " + VersionsToString + ")";
    }


    /// <summary>
    /// Notification from Client to Server
    /// </summary>
    public class DeviceMessageNotification : ClientMessage
    {
        public const ushort CurrentVersion = 0;
        public const ushort CompatibleFromVersion = 0;
        public EnumDevices Device;               // e.g. SpeechMike
        public DNDeviceMessageID DeviceMessage;  // e.g. EncoderLeft
        /// <summary>
        /// Defaults to DateTime.Now when not given; it is sent through ToBinary, which also keeps
        /// its DateTimeKind.
        /// </summary>
        public DateTime Time;
        public override ClientMessageId MessageId => ClientMessageId.DeviceMessage;
        /// <summary>
        /// 12 bytes is exactly what WriteData writes: two ushorts and the Int64 time.
        /// </summary>
        protected override Int32 DataLengthHighEstimate => 12;
        public DeviceMessageNotification(EnumDevices device, DNDeviceMessageID deviceMessage) : this(device, deviceMessage, DateTime.Now) { }
        public DeviceMessageNotification(EnumDevices device, DNDeviceMessageID deviceMessage, DateTime time) : this()
        {
            Device = device;
            DeviceMessage = deviceMessage;
            Time = time;
        }
        private DeviceMessageNotification() : base(CurrentVersion, CompatibleFromVersion) { }
        /// <summary>
        /// Layout: ushort device, ushort device message, Int64 time; Parse reads in the same order.
        /// </summary>
        protected override void WriteData(BinaryWriter writer)
        {
            writer.Write((ushort)Device);
            writer.Write((ushort)DeviceMessage);
            writer.Write(Time.ToBinary());
        }
        /// <summary>
        /// messageId is not read; the version arguments replace those set by the private
        /// constructor.
        /// </summary>
        public static DeviceMessageNotification Parse(BinaryReader reader, ClientMessageId messageId, UInt16 messageVersion, UInt16 minimumCompatibleVersion)
        {
            return new DeviceMessageNotification()
            {
                MessageVersion = messageVersion,
                MinimumCompatibleVersion = minimumCompatibleVersion,
                Device = (EnumDevices)reader.ReadUInt16(),
                DeviceMessage = (DNDeviceMessageID)reader.ReadUInt16(),
                Time = DateTime.FromBinary(reader.ReadInt64())
            };
        }
        public override string ToString() => "DeviceMessageNotification(" + Device.ToString() + ": " + DeviceMessage.ToString() + " " + VersionsToString + ")";
    }


    /// <summary>
    /// Command from Server to Client
    /// </summary>
    public class SetLEDStateCommand : ServerMessage
    {
        public const ushort CurrentVersion = 0;
        public const ushort CompatibleFromVersion = 0;
        public EnumDevices Device;
        public EnumLEDStatus LEDStatus;
        public override ServerMessageId MessageId => ServerMessageId.SetLEDState;
        /// <summary>
        /// 3 bytes: the ushort device plus one LED status byte.
        /// </summary>
        protected override Int32 DataLengthHighEstimate => 3;
        public SetLEDStateCommand(EnumDevices device, EnumLEDStatus ledStatus)
            : this()
        {
            Device = device;
            LEDStatus = ledStatus;
        }
        private SetLEDStateCommand() : base(CurrentVersion, CompatibleFromVersion) { }
        protected override void WriteData(BinaryWriter writer)
        {
            writer.Write((ushort)Device);
            // LEDStatus is narrowed to a single byte here and cast back by Parse.
            writer.Write((byte)LEDStatus);
        }
        public static SetLEDStateCommand Parse(BinaryReader reader, ServerMessageId messageId, UInt16 messageVersion, UInt16 minimumCompatibleVersion)
        {
            return new SetLEDStateCommand()
            {
                MessageVersion = messageVersion,
                MinimumCompatibleVersion = minimumCompatibleVersion,
                Device = (EnumDevices)reader.ReadUInt16(),
                LEDStatus = (EnumLEDStatus)reader.ReadByte()
            };
        }
        public override string ToString() => "SetLEDStateCommand(" + Device.ToString() + ": " + LEDStatus.ToString() + " " + VersionsToString + ")";
    }
    /// <summary>
    /// Command from Server to Client
    /// </summary>
    public class SetLEDStateExCommand : ServerMessage
    {
        public const ushort CurrentVersion = 0;
        public const ushort CompatibleFromVersion = 0;
        public EnumDevices Device;
        public byte LEDNr;
        public EnumLEDColor Color;
        public EnumLEDMode Mode;
        public override ServerMessageId MessageId => ServerMessageId.SetLEDStateEx;
        /// <summary>
        /// 5 bytes: the ushort device and one byte each for LED number, colour and mode.
        /// </summary>
        protected override Int32 DataLengthHighEstimate => 5;
        public SetLEDStateExCommand(EnumDevices device, byte ledNr, EnumLEDColor color, EnumLEDMode mode)
            : this()
        {
            Device = device;
            LEDNr = ledNr;
            Color = color;
            Mode = mode;
        }
        private SetLEDStateExCommand() : base(CurrentVersion, CompatibleFromVersion) { }
        /// <summary>
        /// Layout: device, LED number, colour, mode; Parse must keep this order.
        /// </summary>
        protected override void WriteData(BinaryWriter writer)
        {
            writer.Write((ushort)Device);
            writer.Write(LEDNr);
            writer.Write((byte)Color);
            writer.Write((byte)Mode);
        }
        public static SetLEDStateExCommand Parse(BinaryReader reader, ServerMessageId messageId, UInt16 messageVersion, UInt16 minimumCompatibleVersion)
        {
            return new SetLEDStateExCommand()
            {
                MessageVersion = messageVersion,
                MinimumCompatibleVersion = minimumCompatibleVersion,
                Device = (EnumDevices)reader.ReadUInt16(),
                LEDNr = reader.ReadByte(),
                Color = (EnumLEDColor)reader.ReadByte(),
                Mode = (EnumLEDMode)reader.ReadByte()
            };
        }
        public override string ToString() => "SetLEDStateExCommand(" + Device.ToString() + ": " + LEDNr.ToString() + ", " + Color.ToString() + ", " + Mode.ToString() + " " + VersionsToString + ")";
    }
    /// <summary>
    /// Command from Server to Client
    /// </summary>
    public class CleanupAllLEDCommand : ServerMessage
    {
        public const ushort CurrentVersion = 0;
        public const ushort CompatibleFromVersion = 0;
        public EnumDevices Device;
        public override ServerMessageId MessageId => ServerMessageId.CleanupAllLED;
        /// <summary>
        /// Only the ushort device is sent, hence 2 bytes.
        /// </summary>
        protected override Int32 DataLengthHighEstimate => 2;
        public CleanupAllLEDCommand(EnumDevices device)
            : this()
        {
            Device = device;
        }
        private CleanupAllLEDCommand() : base(CurrentVersion, CompatibleFromVersion) { }
        protected override void WriteData(BinaryWriter writer)
        {
            writer.Write((ushort)Device);
        }
        public static CleanupAllLEDCommand Parse(BinaryReader reader, ServerMessageId messageId, UInt16 messageVersion, UInt16 minimumCompatibleVersion)
        {
            return new CleanupAllLEDCommand()
            {
                MessageVersion = messageVersion,
                MinimumCompatibleVersion = minimumCompatibleVersion,
                Device = (EnumDevices)reader.ReadUInt16()
            };
        }
        public override string ToString() => "CleanupAllLEDCommand(" + Device.ToString() + " " + VersionsToString + ")";
    }
    /// <summary>
    /// Notification from Client to Server
    /// </summary>
    public class DeviceErrorNotification : ClientMessage
    {
        public const ushort CurrentVersion = 0;
        public const ushort CompatibleFromVersion = 0;
        public EnumDevices Device;
        public DeviceErrorFlags Flags;
        public string Message;
        public override ClientMessageId MessageId => ClientMessageId.DeviceError;
        public Boolean DeviceClosed => Flags.HasFlag(DeviceErrorFlags.DeviceClosed);
        public Boolean IsJustAWarning => Flags.HasFlag(DeviceErrorFlags.IsJustAWarning);
        /// <summary>
        /// 3 bytes for the device and the flag byte, plus the message estimate. The RDP. prefix is
        /// needed because inside this class the name Message refers to the string field, not the
        /// Message type.
        /// </summary>
        protected override Int32 DataLengthHighEstimate => 3 + RDP.Message.EstimateDataLength(Message, 1);
        public DeviceErrorNotification(EnumDevices device, String message, DeviceErrorFlags flags = DeviceErrorFlags.None)
            : this()
        {
            Device = device;
            Message = message;
            Flags = flags;
        }
        private DeviceErrorNotification() : base(CurrentVersion, CompatibleFromVersion) { }
        protected override void WriteData(BinaryWriter writer)
        {
            writer.Write((ushort)Device);
            // Flags travel as a single byte.
            writer.Write((byte)Flags);
            // A null message goes out as an empty string; Parse runs what it reads through
            // NullIfEmpty.
            writer.Write(Message ?? "");
        }
        public static DeviceErrorNotification Parse(BinaryReader reader, ClientMessageId messageId, UInt16 messageVersion, UInt16 minimumCompatibleVersion)
        {
            return new DeviceErrorNotification()
            {
                MessageVersion = messageVersion,
                MinimumCompatibleVersion = minimumCompatibleVersion,
                Device = (EnumDevices)reader.ReadUInt16(),
                Flags = (DeviceErrorFlags)reader.ReadByte(),
                Message = reader.ReadString().NullIfEmpty()
            };
        }
        public override string ToString()
        {
            // The defined flag values are gathered once and used twice: to name each set flag and
            // to find bits no flag defines.
            var allFlags = Enum.GetValues(typeof(DeviceErrorFlags)).Cast<DeviceErrorFlags>();
            return "DeviceErrorNotification(" + Device.ToString() +
                string.Concat(allFlags.Where(flag => flag != DeviceErrorFlags.None && Flags.HasFlag(flag)).Select(flag => ", " + flag.ToString())) +
                (((Byte)Flags & ~(Byte)(allFlags.Aggregate((a, b) => a | b))) != 0 ? ", " + ((Byte)Flags).ToString("X") : "") +
                " \"" + Message + "\" " + VersionsToString + ")";
        }
    }
    /// <summary>
    /// Client message carrying selected status values of a device; MembersPresent says which
    /// optional status bytes follow the header fields.
    /// </summary>
    public class DeviceStateNotification : ClientMessage
    {
        public const ushort CurrentVersion = 0;
        public const ushort CompatibleFromVersion = 0;
        public EnumDevices Device;
        /// <summary>
        /// Bitmask sent as a UInt32. Only members whose bit is set are serialized, and the others
        /// stay at their default after Parse.
        /// </summary>
        public DeviceStates MembersPresent;
        public spmBatteryStatus SpMBatteryStatus;
        public spmWirelessStatus SpMWirelessStatus;
        public spmDockingStatus SpMDockingStatus;
        public override ClientMessageId MessageId => ClientMessageId.DeviceState;
        /// <summary>
        /// 9 bytes is the upper bound: ushort device, UInt32 mask and up to three status bytes.
        /// </summary>
        protected override Int32 DataLengthHighEstimate => 9;
        public DeviceStateNotification(EnumDevices device, DeviceStates validMembers = DeviceStates.None) : this()
        {
            Device = device;
            MembersPresent = validMembers;
        }
        private DeviceStateNotification() : base(CurrentVersion, CompatibleFromVersion) { }
        protected override void WriteData(BinaryWriter writer)
        {
            writer.Write((ushort)Device);
            writer.Write((UInt32)MembersPresent);
            // The battery, wireless, docking order is fixed and Parse reads the same order. For
            // example, a mask with SpMBattery and SpMDocking sends two bytes, battery then
            // docking.
            if(MembersPresent.HasFlag(DeviceStates.SpMBattery)) writer.Write((byte)SpMBatteryStatus);
            if(MembersPresent.HasFlag(DeviceStates.SpMWireless)) writer.Write((byte)SpMWirelessStatus);
            if(MembersPresent.HasFlag(DeviceStates.SpMDocking)) writer.Write((byte)SpMDockingStatus);
        }
        /// <summary>
        /// The mask must be read before the optional bytes because it decides how many follow.
        /// </summary>
        public static DeviceStateNotification Parse(BinaryReader reader, ClientMessageId messageId, UInt16 messageVersion, UInt16 minimumCompatibleVersion)
        {
            DeviceStateNotification result = new DeviceStateNotification()
            {
                MessageVersion = messageVersion,
                MinimumCompatibleVersion = minimumCompatibleVersion
            };
            result.Device = (EnumDevices)reader.ReadUInt16();
            result.MembersPresent = (DeviceStates)reader.ReadUInt32();
            if(result.MembersPresent.HasFlag(DeviceStates.SpMBattery)) result.SpMBatteryStatus = (spmBatteryStatus)reader.ReadByte();
            if(result.MembersPresent.HasFlag(DeviceStates.SpMWireless)) result.SpMWirelessStatus = (spmWirelessStatus)reader.ReadByte();
            if(result.MembersPresent.HasFlag(DeviceStates.SpMDocking)) result.SpMDockingStatus = (spmDockingStatus)reader.ReadByte();
            return result;
        }
        /// <summary>
        /// Lists only members whose bit is set in MembersPresent, each as Name=value.
        /// </summary>
        public override string ToString() => 
            "DeviceStateNotification(" + Device.ToString() + ": " + 
            string.Concat(new[]
                {
                    Tuple.Create<DeviceStates, Object>(DeviceStates.SpMBattery, SpMBatteryStatus),
                    Tuple.Create<DeviceStates, Object>(DeviceStates.SpMWireless, SpMWirelessStatus),
                    Tuple.Create<DeviceStates, Object>(DeviceStates.SpMDocking, SpMDockingStatus)
                }.Where(pair => MembersPresent.HasFlag(pair.Item1)).Select(pair => pair.Item1.ToString() + "=" + pair.Item2?.ToString() + " ")) +
            VersionsToString + ")";
    }

    /// <summary>
    /// Command from Server to Client
    /// </summary>
    public class CloseDeviceCommand : ServerMessage
    {
        public const ushort CurrentVersion = 0;
        public const ushort CompatibleFromVersion = 0;
        public EnumDevices Device;              // Original device to close/open/reopen, e.g. SpeechMike
        public override ServerMessageId MessageId => ServerMessageId.CloseDevice;
        /// <summary>
        /// Only the ushort device is sent, hence 2 bytes.
        /// </summary>
        protected override Int32 DataLengthHighEstimate => 2;
        public CloseDeviceCommand(EnumDevices device): this()
        {
            Device = device;
        }
        private CloseDeviceCommand() : base(CurrentVersion, CompatibleFromVersion) { }
        protected override void WriteData(BinaryWriter writer)
        {
            writer.Write((ushort)Device);
        }
        /// <summary>
        /// messageId is not read; the version arguments replace those set by the private
        /// constructor.
        /// </summary>
        public static CloseDeviceCommand Parse(BinaryReader reader, ServerMessageId messageId, UInt16 messageVersion, UInt16 minimumCompatibleVersion)
        {
            return new CloseDeviceCommand()
            {
                MessageVersion = messageVersion,
                MinimumCompatibleVersion = minimumCompatibleVersion,
                Device = (EnumDevices)reader.ReadUInt16()
            };
        }
        public override string ToString() => "CloseDeviceCommand(" + Device.ToString() + " " + VersionsToString + ")";
    }
}
