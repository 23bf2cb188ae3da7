/*
 * Drives the server side of the Remote Desktop device channels against a fake client. Each test
 * opens a Peer, a Unix packet socket listening in this test's folder, and lets the code under test
 * connect to it. The test then exchanges raw packets or protocol messages and asserts on what each
 * side sees. The constructor publishes the folder through WINDOWS_STANDIN_DIR before any server
 * code runs, and Dispose deletes it. Waits use timed collections, events or socket timeouts, so a
 * missing message fails after Wait milliseconds instead of hanging.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using spmControlDeviceEvent = PIA.SpMikeCtrl.spmControlDeviceEvent;
using ValreRia.Core.Device;
using ValreRia.Core.Device.RDP;
using Xunit;
using Errors = ValreRia.Core.Device.DNDevice.EnumErrors;

namespace NorroRa.Tests
{
    // The server side of the Remote Desktop channels, with the test as the client's peer on the
    // Windows API stand-in's rds/<channel> sockets.
    public class RemoteTests : IDisposable
    {
        const EnumDevices Mike = EnumDevices.USB_DEVICE_SPEECHMIKE_3200;
        /// <summary>
        /// Milliseconds for each timed wait here; Peer also turns it into a whole-second socket
        /// timeout, so 5000 gives 5 seconds.
        /// </summary>
        const int Wait = 5000;
        /// <summary>
        /// Eight hex characters keep rds/&lt;channel&gt; paths short; the sun_path that Peer builds
        /// holds at most 108 bytes, including the closing zero.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "rt" + Guid.NewGuid().ToString("N").Substring(0, 8));

        public RemoteTests()
        {
            Directory.CreateDirectory(Path.Combine(dir, "rds"));
            // The server code creates and looks up its channel sockets under this folder. Tests
            // run one at a time, so this process-wide variable is not shared between them.
            Environment.SetEnvironmentVariable("WINDOWS_STANDIN_DIR", dir);
        }

        public void Dispose() => Directory.Delete(dir, true);

        [Fact]
        public void RemoteDeviceOpensAndTalksOverDNRDev()
        {
            using (var peer = new Peer(dir, "DNRDev"))
            {
                var dn = new DNDevice { EnableRDPRemoteDevices = true };
                var messages = new BlockingCollection<DNDeviceMessageID>();
                dn.DeviceMessageEvent += messages.Add;
                // Open blocks until the peer answers, so it runs on a task while the test plays
                // the client.
                var opening = Task.Run(() => dn.Open(Mike, null));
                try
                {
                    peer.Accept();
                    var open = peer.Expect<OpenDeviceCommand>();
                    // The server's default open request: a heartbeat every 1000 ms and no COM
                    // port.
                    Assert.Equal((Mike, (ushort)1000, (string)null), (open.Device, open.HeartBeatMs, open.COMPort));
                    // Another device's message on the shared channel does not end the open wait.
                    peer.Reply(new DeviceMessageNotification(EnumDevices.USB_DEVICE_PHILIPS_ACC2320_FS, DNDeviceMessageID.Rew_On));
                    // NoError with BypassedSDK makes Open return BypassedSDK. No
                    // IsSpMDockableDevice flag is set, and SpMDockableDevice is null.
                    peer.Reply(new OpenDeviceResponse(Mike, TimeSpan.Zero, OpenDeviceResponseFlags.IsLEDDevice | OpenDeviceResponseFlags.IsStatefulDevice | OpenDeviceResponseFlags.IsSpMWirelessDevice,
                        null, OpenDeviceResponseCode.NoError | OpenDeviceResponseCode.BypassedSDK));
                    Assert.True(opening.Wait(Wait));
                    Assert.Equal(Errors.BypassedSDK, opening.Result);
                    Assert.Equal(Mike, dn.UsedDevice);
                    Assert.Null(dn.SpMDockableDevice);

                    peer.Reply(new DeviceMessageNotification(Mike, DNDeviceMessageID.Record_On));
                    // Device messages reach DeviceMessageEvent on another thread, so the
                    // collection's timed take waits for them.
                    Assert.True(messages.TryTake(out var message, Wait));
                    Assert.Equal(DNDeviceMessageID.Record_On, message);

                    var updated = new ManualResetEventSlim();
                    // Subscribed before the notification is sent, so the update cannot pass
                    // unseen.
                    dn.StatefulDevice.StateUpdated += updated.Set;
                    peer.Reply(new DeviceStateNotification(Mike, DeviceStates.SpMBattery) { SpMBatteryStatus = spmBatteryStatus.Low });
                    Assert.True(updated.Wait(Wait));
                    Assert.Equal(spmBatteryStatus.Low, dn.SpMWirelessDevice.GetBatteryStatus());

                    // Each LED call becomes one command naming the open device, read in order;
                    // Expect skips heartbeats sent in between.
                    dn.LEDController.SetLEDState(EnumLEDStatus.LEDRecordBLINK);
                    var led = peer.Expect<SetLEDStateCommand>();
                    Assert.Equal((Mike, EnumLEDStatus.LEDRecordBLINK), (led.Device, led.LEDStatus));
                    dn.LEDController.SetLEDStateEx(2, EnumLEDColor.LEDBlue, EnumLEDMode.LEDblinkFast);
                    var ledEx = peer.Expect<SetLEDStateExCommand>();
                    Assert.Equal((Mike, (byte)2, EnumLEDColor.LEDBlue, EnumLEDMode.LEDblinkFast), (ledEx.Device, ledEx.LEDNr, ledEx.Color, ledEx.Mode));
                    dn.LEDController.CleanupAllLED();
                    Assert.Equal(Mike, peer.Expect<CleanupAllLEDCommand>().Device);

                    ServerHeartbeat beat; // idle: heartbeats name the open device
                    // Heartbeats keep arriving; the loop skips them until one reports DeviceOpen,
                    // then checks that it names Mike.
                    while ((beat = peer.Expect<ServerHeartbeat>()).Status != HeartbeatStatus.DeviceOpen) { }
                    Assert.Equal(Mike, beat.OpenDevice);
                }
                finally
                {
                    // Runs even when an assertion fails, so the device is not left open.
                    dn.Close();
                }
                Assert.Equal(Mike, peer.Expect<CloseDeviceCommand>().Device);
                // Receive returns null when recv reads zero bytes, which is how the peer sees the
                // server closing its end.
                Assert.Null(peer.Receive()); // the channel is released
            }
        }

        [Fact]
        public void ServerCallsHandleTheClientsAnswers()
        {
            using (var peer = new Peer(dir, "DNRDev"))
            {
                // A shared server instance; the reference taken here is given back with
                // ReleaseInstance in finally.
                var server = RemoteDeviceServer.GetInstanceReference();
                try
                {
                    var results = new BlockingCollection<AutoDetectionResult>();
                    // The handler may run on another thread; the collection hands the result over
                    // to the test.
                    server.AutoDetectionResult += (s, e) => results.Add(e.Message);
                    // Returns true before Peer.Accept runs, so the connection has already been
                    // queued on the listener's backlog.
                    Assert.True(server.ConnectAndAutoDetect());
                    peer.Accept();
                    peer.Expect<AutoDetectCommand>();
                    peer.Reply(new AutoDetectionResult(TimeSpan.FromMilliseconds(9), new[] { Mike }, new EnumDevices[0], new Tuple<EnumDevices, int, EnumDevices>[0]));
                    Assert.True(results.TryTake(out var result, Wait));
                    Assert.Equal(new[] { Mike }, result.DetectedDevices);

                    using (var info = new InfoExchanger())
                    {
                        Assert.True(info.Start(TimeSpan.FromSeconds(3)));
                        var request = peer.Expect<InfoExchangeCommand>();
                        // The mismatched id is sent first. Finish returning Success with the
                        // matching RequestId shows that the server waited for its own answer.
                        peer.Reply(new InfoExchangeResponse(request.RequestId + 1)); // another request's answer is ignored
                        peer.Reply(new InfoExchangeResponse(request.RequestId));
                        Assert.Equal(InfoExchanger.Progress.Success, info.Finish());
                        Assert.Equal(request.RequestId, info.Response.RequestId);
                    }

                    using (var updater = new ClientUpdater())
                    {
                        Assert.True(updater.StartUpdate());
                        var update = peer.Expect<UpdateClientCommand>();
                        string dll = typeof(DNDevice).Assembly.Location;
                        // The main file offered is the loaded assembly of DNDevice, named by its
                        // client-relative path and sized from the file on disk.
                        Assert.Equal((@"Plugins\NorroRa.dll", (uint)new FileInfo(dll).Length), (update.NorroRaFiles.Main.RelativePath, update.NorroRaFiles.Main.Size));
                        // Listing the main file as needed makes the server send it zipped under
                        // the same UpdateId.
                        peer.Reply(new UpdateClientResponse(update.UpdateId, new[] { @"Plugins\NorroRa.dll" }));
                        var files = peer.Expect<UpdatedFilesPackage>();
                        Assert.Equal(update.UpdateId, files.UpdateId);
                        // Zip stores entry names uncompressed in its headers, so the ASCII text of
                        // the package contains the path.
                        Assert.Contains(@"Plugins\NorroRa.dll", Encoding.ASCII.GetString(files.ZippedFiles)); // the zip entry's name
                        peer.Reply(new UpdateClientResponse(update.UpdateId, UpdateClientResponseCode.NeedMstscRestart));
                        // The client's NeedMstscRestart answer becomes the updater's final
                        // progress, waited for up to three seconds.
                        Assert.Equal(ClientUpdater.Progress.NeedMstscRestart, updater.Finish(TimeSpan.FromSeconds(3)));
                    }
                }
                finally
                {
                    server.ReleaseInstance();
                }
            }
        }

        [Fact]
        public void BlockAwareChannelKeepsThePduRules()
        {
            using (var peer = new Peer(dir, "DNRDev"))
            using (var server = new VirtualChannelServer("DNRDev", pduHeader: true))
            {
                var blocks = new BlockingCollection<byte[]>();
                var disconnected = new BlockingCollection<DisconnectedEventArgs>();
                server.DataReceived += (s, e) => blocks.Add(e.Data);
                server.Disconnected += (s, e) => disconnected.Add(e);
                Assert.True(server.Connect());
                peer.Accept();

                var small = new byte[] { 1, 2, 3 };
                var large = Enumerable.Range(0, 4000).Select(i => (byte)i).ToArray();
                // 3 bytes make one chunk flagged 0x13: SHOW_PROTOCOL, FIRST and LAST.
                peer.Reply(small);   // ONLY
                // 4000 bytes make chunks at 0, 1600 and 3200 flagged 0x11, 0x10 and 0x12, each
                // header giving the total 4000; DataReceived reports the block once and whole.
                peer.Reply(large);   // FIRST, middle, LAST
                Assert.True(blocks.TryTake(out var block, Wait));
                Assert.Equal(small, block);
                Assert.True(blocks.TryTake(out block, Wait));
                Assert.Equal(large, block);

                // The header announces 3 bytes and FIRST without LAST, although 3 bytes fit in one
                // chunk. The server must drop the connection as a CommunicationError carrying an
                // IOException and deliver no block.
                peer.Header(small.Length, 0x11); // a short block marked FIRST only
                Assert.True(disconnected.TryTake(out var e, Wait));
                Assert.Equal(DisconnectionReason.CommunicationError, e.Context);
                Assert.IsType<IOException>(e.Exception);
                Assert.Empty(blocks);
            }
        }

        [Fact]
        public void WebConnectorTakesOverWithoutDNRDevPeer()
        {
            var dn = new DNDevice { EnableRDPRemoteDevices = true };
            try
            {
                // no DNRDev peer and no local device: remote, then local open fail
                Assert.Equal(Errors.ERROR_CANT_OPEN, dn.Open(Mike, null));

                using (var peer = new Peer(dir, "wbc"))
                {
                    // With EnableSDK on and a peer on the wbc channel, Open succeeds through the
                    // web connector and reports three flags at once.
                    dn.EnableSDK = true;
                    Assert.Equal(Errors.OpenedLocally | Errors.BypassedSDK | Errors.OpenedViaWebConnector, dn.Open(Mike, null));
                    var messages = new BlockingCollection<DNDeviceMessageID>();
                    // Subscribed after Open but before any packet is sent, so no button event is
                    // missed.
                    dn.DeviceMessageEvent += messages.Add;
                    peer.Accept();

                    // Builds a button event as JSON whose buttonEventId is the SDK event's numeric
                    // value; the reader maps it to a DNDeviceMessageID.
                    string Button(spmControlDeviceEvent e) => "{\"deviceId\":1,\"buttonEventId\":" + (int)e + ",\"LFH\":3200}";
                    // Three framings follow: a line ending in \n, a line ending in \r\n split
                    // after 20 characters, and a bare frame split the same way; each must yield
                    // its message, in order.
                    peer.Send(Button(spmControlDeviceEvent.spmRecordPressed) + "\n");
                    string line = Button(spmControlDeviceEvent.spmRecordReleased) + "\r\n", frame = Button(spmControlDeviceEvent.spmInsertPressed);
                    peer.Send(line.Substring(0, 20)); // a line split over two reads
                    peer.Send(line.Substring(20));
                    peer.Send(frame.Substring(0, 20)); // a frame ending in "}" without a line break, split
                    peer.Send(frame.Substring(20));
                    foreach (var expected in new[] { DNDeviceMessageID.Record_On, DNDeviceMessageID.Record_Off, DNDeviceMessageID.InsOvwr_On })
                    {
                        Assert.True(messages.TryTake(out var message, Wait), "no " + expected);
                        Assert.Equal(expected, message);
                    }

                    dn.LEDController.SetLEDState(EnumLEDStatus.LEDRecordON, OperationMode.Insert);
                    Assert.Equal("4", peer.Text());
                    // This one call produces two packets, read in order.
                    dn.LEDController.SetLEDStateEx(EnumLEDColor.LEDRed, EnumLEDMode.LEDblinkSlow, OperationMode.ReadyToOverwrite);
                    Assert.Equal("3", peer.Text());
                    Assert.Equal("1", peer.Text()); // blinking
                    dn.Close();
                    // Close may send several packets; the loop reads to the end of the stream and
                    // keeps only the last.
                    string last = null;
                    for (byte[] packet; (packet = peer.Receive()) != null; )
                        last = Encoding.UTF8.GetString(packet);
                    Assert.Equal("1", last); // neutral, then the channel is released
                }
            }
            finally
            {
                // Closes again on the paths where an assertion failed before the inner Close.
                dn.Close();
            }
        }

        /// <summary>
        /// A channel's client peer: a SOCK_SEQPACKET Unix socket listening at rds/&lt;name&gt; (libc
        /// directly, as net48 has no Unix endpoint). Receives and sends one packet per call.
        /// </summary>
        sealed class Peer : IDisposable
        {
            /// <summary>
            /// Kept so Dispose can unlink the socket file.
            /// </summary>
            readonly string path;
            readonly int listener;
            /// <summary>
            /// -1 until Accept succeeds; Dispose closes it only once set.
            /// </summary>
            int fd = -1;

            public Peer(string dir, string name)
            {
                path = Path.Combine(dir, "rds", name);
                // sun_family is a 16-bit field, so writing 1 into the first byte sets AF_UNIX on a
                // little-endian machine. The path starts at offset 2, and the zeroed rest ends it.
                var addr = new byte[110]; // sockaddr_un { AF_UNIX, sun_path[108] }
                addr[0] = 1;
                Encoding.UTF8.GetBytes(path).CopyTo(addr, 2);
                // AF_UNIX with SOCK_SEQPACKET keeps message boundaries, so each recv returns one
                // packet as sent.
                listener = socket(1, 5, 0);
                Assert.True(listener >= 0 && bind(listener, addr, addr.Length) == 0 && listen(listener, 1) == 0, "cannot listen on " + path);
                TimeOut(listener);
            }

            /// <summary>
            /// The value is a struct timeval of two 8-byte fields, seconds then microseconds. Wait
            /// 5000 gives {5, 0}, so a blocked accept or recv fails after five seconds and the next
            /// assertion reports it.
            /// </summary>
            static void TimeOut(int s) => setsockopt(s, 1 /*SOL_SOCKET*/, 20 /*SO_RCVTIMEO*/, new long[] { Wait / 1000, 0 }, 16);

            static long Retry(Func<long> call)
            {
                long n;
                // Retries only a negative result with errno EINTR, as when a signal breaks into
                // the blocking call; any other error goes back to the caller's assertion.
                while ((n = call()) < 0 && Marshal.GetLastWin32Error() == 4 /*EINTR*/) { }
                return n;
            }

            public void Accept()
            {
                // Blocks until the server connects or the listener's timeout expires; the accepted
                // socket then gets its own timeout.
                fd = (int)Retry(() => accept(listener, IntPtr.Zero, IntPtr.Zero));
                Assert.True(fd >= 0, "the server did not connect");
                TimeOut(fd);
            }

            /// <summary>The next packet; null at the end of the stream.</summary>
            public byte[] Receive()
            {
                // MSG_PEEK with MSG_TRUNC returns the full length of the next packet without
                // consuming it, so the buffer is sized exactly before the real read. A result of 0
                // means the server closed its end; a timeout gives -1 and fails the assertion.
                int n = (int)Retry(() => (long)recv(fd, new byte[1], (IntPtr)1, 0x22 /*MSG_PEEK|MSG_TRUNC*/));
                Assert.True(n >= 0, "nothing received");
                if (n == 0)
                    return null;
                var packet = new byte[n];
                Retry(() => (long)recv(fd, packet, (IntPtr)n, 0));
                return packet;
            }

            public string Text() => Encoding.UTF8.GetString(Receive());

            /// <summary>The next server message of type T, passing over heartbeats.</summary>
            public T Expect<T>() where T : ServerMessage
            {
                for (;;)
                {
                    var message = ServerMessage.Parse(Receive());
                    if (message is T expected)
                        return expected;
                    // Anything other than T must be a heartbeat; any other message type fails the
                    // test instead of being skipped.
                    Assert.IsType<ServerHeartbeat>(message);
                }
            }

            /// <summary>
            /// MSG_NOSIGNAL makes a send on a closed connection return an error instead of raising
            /// SIGPIPE; the assertion requires the whole packet to go out in one call.
            /// </summary>
            public void Send(byte[] packet) => Assert.Equal(packet.Length, (long)Retry(() => (long)send(fd, packet, (IntPtr)packet.Length, 0x4000 /*MSG_NOSIGNAL*/)));
            public void Send(string text) => Send(Encoding.UTF8.GetBytes(text));

            /// <summary>A CHANNEL_PDU_HEADER: the block's length and the chunk's flags.</summary>
            public void Header(int length, uint flags) => Send(BitConverter.GetBytes((uint)length).Concat(BitConverter.GetBytes(flags)).ToArray());

            /// <summary>
            /// A block as the client writes it with SHOW_PROTOCOL: per chunk of at most 1600 bytes a
            /// header (FIRST 1, LAST 2, SHOW_PROTOCOL 0x10), then the data.
            /// </summary>
            public void Reply(byte[] data)
            {
                for (int pos = 0; pos < data.Length; pos += 1600)
                {
                    // Each chunk header repeats the total length; FIRST goes on the chunk at 0 and
                    // LAST on the chunk reaching the end. So 1600 bytes give one chunk with 0x13,
                    // and 1601 bytes give 0x11 then 0x12.
                    Header(data.Length, 0x10u | (pos == 0 ? 1u : 0) | (pos + 1600 >= data.Length ? 2u : 0));
                    // Header and data go out as separate packets.
                    Send(data.Skip(pos).Take(1600).ToArray());
                }
            }

            public void Reply(ClientMessage message) => Reply(message.PrepareToSend());

            public void Dispose()
            {
                // fd is still -1 when Accept never ran.
                if (fd >= 0)
                    close(fd);
                close(listener);
                // Removes the socket file from the rds folder, so the same path can be bound
                // again.
                unlink(path);
            }

            /// <summary>
            /// Direct libc calls; SetLastError lets Retry read errno through
            /// Marshal.GetLastWin32Error.
            /// </summary>
            [DllImport("libc", SetLastError = true)] static extern int socket(int domain, int type, int protocol);
            [DllImport("libc", SetLastError = true)] static extern int bind(int fd, byte[] addr, int length);
            [DllImport("libc", SetLastError = true)] static extern int listen(int fd, int backlog);
            [DllImport("libc", SetLastError = true)] static extern int accept(int fd, IntPtr addr, IntPtr length);
            [DllImport("libc", SetLastError = true)] static extern int setsockopt(int fd, int level, int name, long[] value, int length);
            [DllImport("libc", SetLastError = true)] static extern IntPtr recv(int fd, byte[] buffer, IntPtr length, int flags);
            [DllImport("libc", SetLastError = true)] static extern IntPtr send(int fd, byte[] buffer, IntPtr length, int flags);
            [DllImport("libc")] static extern int close(int fd);
            [DllImport("libc")] static extern int unlink(string path);
        }
    }
}
