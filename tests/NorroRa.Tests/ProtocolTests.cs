/*
 * Serializes one instance of each listed server and client message, parses the bytes back with the
 * matching Parse, and checks that the type and the fields survive. Fields hold non-default values
 * and mixed flag combinations, so a field dropped or swapped in either direction fails the
 * comparison. A last test feeds bad headers to the parsers.
 */
using System;
using ValreRia.Core.Device;
using ValreRia.Core.Device.RDP;
using Xunit;
using Level = ValreRia.Core.Device.Logging.Level;

namespace NorroRa.Tests
{
    // Every message of the Remote Desktop protocol, written with PrepareToSend and parsed back.
    public class ProtocolTests
    {
        /// <summary>
        /// Two different devices, so a message carrying both, as OpenDeviceResponse and
        /// AutoDetectionResult do, fails if they come back swapped.
        /// </summary>
        const EnumDevices Mike = EnumDevices.USB_DEVICE_SPEECHMIKE_6274, Other = EnumDevices.USB_DEVICE_SPEECHMIKE_5272;

        static void AssertRoundTrip(Message sent, Func<byte[], Message> parse)
        {
            // The type check needs the exact runtime type. Assert.Equivalent with strict compares
            // public members recursively and fails on a member present on only one side, so
            // arrays, nested file sets and tuples must match too.
            var parsed = parse(sent.PrepareToSend());
            Assert.IsType(sent.GetType(), parsed);
            Assert.Equivalent(sent, parsed, strict: true);
        }

        [Fact]
        public void ServerMessagesComeBackWithTheirFields()
        {
            // A 20-byte hash on the main file, and an attachment with its other members left at
            // default, check that both filled and empty optional fields round-trip.
            var file = new UpdateClientCommand.File { RelativePath = @"Plugins\NorroRa.dll", Size = 1234, SHA1Hash = new byte[20], FileVersion = "1.0", ProductVersion = "2.0", AssemblyVersion = new Version(1, 2, 3, 4) };
            var set = new UpdateClientCommand.FileSet { Main = file, Attachments = new[] { new UpdateClientCommand.File { RelativePath = "a.txt", Size = 5 } } };
            foreach (Message sent in new Message[] {
                new ServerHeartbeat(Mike),
                new OpenDeviceCommand(Mike, OpenDeviceCommandFlags.UseSdk, "COM3", 1000, Level.Basic, Level.Tracing, Level.DetailedTracing),
                new CloseDeviceCommand(Mike),
                new SetLEDStateCommand(Mike, EnumLEDStatus.LEDRecordOFF),
                new SetLEDStateExCommand(Mike, 2, EnumLEDColor.LEDRed, EnumLEDMode.LEDblinkFast),
                new CleanupAllLEDCommand(Mike),
                new UpdateClientCommand(set, new[] { set }, new[] { new UpdateClientCommand.Product { Name = "P", Files = new[] { set } } }, Level.Basic, Level.Basic, Level.Tracing) { NorroRaDisplayVersion = "1.2.4-beta2" },
                new UpdatedFilesPackage(7, new byte[] { 1, 2, 3 }, Level.StartAndEnd, Level.Basic, Level.Basic),
                new InfoExchangeCommand(),
                new AutoDetectCommand() })
                AssertRoundTrip(sent, ServerMessage.Parse);
        }

        [Fact]
        public void ClientMessagesComeBackWithTheirFields()
        {
            // The response combines several flag bits and sets ErrorMessage next to the
            // ErrorMessage code bit, so the parser must keep every bit and the text.
            foreach (Message sent in new Message[] {
                new OpenDeviceResponse(Mike, TimeSpan.FromMilliseconds(12), OpenDeviceResponseFlags.IsLEDDevice | OpenDeviceResponseFlags.IsSpMDockableDevice, Other,
                    OpenDeviceResponseCode.CantOpen | OpenDeviceResponseCode.ErrorMessage | OpenDeviceResponseCode.BypassedSDK) { ErrorMessage = "busy" },
                new DeviceMessageNotification(Mike, DNDeviceMessageID.FF_On),
                new DeviceErrorNotification(Mike, "gone", DeviceErrorFlags.DeviceClosed | DeviceErrorFlags.IsJustAWarning),
                new DeviceStateNotification(Mike, DeviceStates.SpMBattery | DeviceStates.SpMDocking) { SpMBatteryStatus = spmBatteryStatus.Low, SpMDockingStatus = spmDockingStatus.Docked },
                new UpdateClientResponse(7, new[] { "a.txt", "b.dll" }),
                new InfoExchangeResponse(0x1234),
                new AutoDetectionResult(TimeSpan.FromMilliseconds(40), new[] { Mike, Other }, new[] { Other }, new[] { Tuple.Create(Mike, 5, Other) }) })
                AssertRoundTrip(sent, ClientMessage.Parse);
        }

        /// <summary>
        /// An all-zero header must throw ProtocolException, while a header announcing a newer
        /// version and minimum compatible version must throw NotImplementedException; the two cases
        /// are told apart by exception type.
        /// </summary>
        [Fact]
        public void RefusesNilAndTooNewMessages()
        {
            // header: id, version, minimum compatible version
            Assert.Throws<ProtocolException>(() => ClientMessage.Parse(new byte[] { 0, 0, 0, 0, 0, 0 }));
            Assert.Throws<NotImplementedException>(() => ServerMessage.Parse(new byte[] { 3, 0, 9, 0, 9, 0, 1, 0 }));
        }
    }
}
