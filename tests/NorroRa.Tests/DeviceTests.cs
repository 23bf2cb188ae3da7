using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using ValreRia.Core.Device;
using Xunit;

namespace NorroRa.Tests
{
    /// <summary>
    /// Local devices through DNDevice on a Windows API stand-in folder (stubs/windows-standin).
    /// </summary>
    public class DeviceTests
    {
        const ushort Philips = 0x0911, Olympus = 0x07B4;

        /// <summary>
        /// A device of each kind read through HidDeviceBase; reports are the leading bytes after the
        /// report ID, in hex, and each class decodes them by its own rules: SpeechMikes drop a
        /// repeated button state and name the release after the button held (an LFH reply or a
        /// state report gives no message), the SpeechMike Air's 0x9E report is picking up or laying
        /// down, foot switches name the release after the pedal held, the RS31's fourth pedal comes
        /// from byte 3, and the DPM recorder ends a button on Stop and answers Play with
        /// Listen_On/Listen_Off, and reads 0x21 as record.
        /// </summary>
        [Theory]
        [InlineData(EnumDevices.USB_DEVICE_SPEECHMIKE_3200, Philips, 0x0C1C, "80 0 0 0 0 0 0 0 1|80 0 0 0 0 0 0 0 1|80|8B 0 0 0 C 8A|80 0 0 0 0 0 0 0 20|80", "Record_On Record_Off EOL_On EOL_Off")]
        [InlineData(EnumDevices.USB_DEVICE_SPEECHMIKE_SMP4000, Philips, 0x0C1D, "9E|80 0 0 0 0 0 0 0 4|80|88 2 0 1|9E 0 0 0 0 0 0 0 1", "PickedUp Listen_On Listen_Off LaidDown")]
        [InlineData(EnumDevices.USB_DEVICE_SPEECHMIKE_3500, Philips, 0x0C1C, "80 0 0 0 0 0 0 2|80|80 0 0 0 0 0 0 4|80 0 0 0 0 0 0 8|80", "F1_On F1_Off F2_On F3_On F3_Off")]
        [InlineData(EnumDevices.USB_DEVICE_SPEECHMIKE_5272, Philips, 0x149A, "80 0 0 0 0 0 0 0 10|80 0 0 0 0 0 0 0 2", "Rew_On Rew_Off")]
        [InlineData(EnumDevices.USB_DEVICE_SPEECHMIKE_AIR_3020, Philips, 0x0BB8, "80 0 10|80 0 18|80", "Rew_On FF_On FF_Off Rew_Off")]
        [InlineData(EnumDevices.USB_DEVICE_PHILIPS_ACC2320_FS, Philips, 0x0910, "4|0|1|0|2|0", "Rew_On Rew_Off FF_On FF_Off Listen_On Listen_Off")]
        [InlineData(EnumDevices.USB_DEVICE_OLYMPUS_RS31_FS, Olympus, 0x025F, "0 0 0 2|0|0 0 4|0", "EOL_On EOL_Off Rew_On Rew_Off")]
        [InlineData(EnumDevices.USB_DEVICE_PHILIPS_DPM9400, Philips, 0x24B8, "30|1|10|21", "Record_On Record_Off Listen_On Listen_Off Record_On")]
        public void ButtonReportsBecomeTheMessagesOfTheClass(EnumDevices device, ushort vendor, ushort product, string reports, string messages)
        {
            using (var s = new StandIn())
            {
                s.Hid("dev", vendor, product);
                s.Open(device);
                string[] each = reports.Split('|');
                s.SendFirst("dev", each[0]);
                foreach (string report in each.Skip(1))
                    s.Send("dev", report);
                Assert.Equal(messages, s.WaitMessages(messages.Split(' ').Length));
            }
        }

        [Theory]
        [InlineData(EnumDevices.USB_DEVICE_SPEECHMIKE_3200, 0x0C1C, "2 0 0 0 0 0 C0 0 0|2 0 0 0 0 0 CC 0 0|2 0 0 0 0 0 CC 10 0")]
        [InlineData(EnumDevices.USB_DEVICE_PHILIPS_DPM9400, 0x24B8, "F|F|C|4")]
        public void LedCallsBecomeTheOutputReportsOfTheClass(EnumDevices device, ushort product, string expected)
        {
            using (var s = new StandIn())
            {
                s.Hid("dev", Philips, product);
                DNDevice dn = s.Open(device);
                // Record on, then LED 2 green blinking slowly (the DPM has an LED per colour and no numbers).
                dn.LEDController.SetLEDState(EnumLEDStatus.LEDRecordON);
                dn.LEDController.SetLEDStateEx(2, EnumLEDColor.LEDGreen, EnumLEDMode.LEDblinkSlow);
                string[] sent = s.Output("dev");
                string[] want = expected.Split('|').Select(StandIn.Report).ToArray();
                Assert.Equal(want, sent.Skip(sent.Length - want.Length));
            }
        }

        [Fact]
        public void AutoDetectFindsTheConnectedDevices()
        {
            using (var s = new StandIn())
            {
                s.Hid("a-dpm", Philips, 0x24B8);
                s.Hid("b-fs", Philips, 0x0910);
                s.Hid("c-spm", Philips, 0x0C1C);
                s.Hid("d-one", Philips, 0x0C1E);
                s.Hid("e-one", Philips, 0x0C1E);
                s.Hid("f-other", 0x1234, 0x5678);
                s.AnswerLfh("c-spm", "8B 0 0 0 C 8A");   // SpeechMike 3210
                s.AnswerLfh("d-one", "8B 0 0 0 4 57");   // 1111
                s.AnswerLfh("e-one", "8B 0 0 0 8 AE");   // 2222

                // The SpeechMikes are asked for their LFH numbers, which tell the model; the second
                // SpeechOne is the same model, so it is found but taken as used up.
                HidDeviceAutoDetector all = DNDevice.AutoDetectAll();
                Assert.Equal(new[] { EnumDevices.USB_DEVICE_PHILIPS_DPM9400, EnumDevices.USB_DEVICE_PHILIPS_ACC2320_FS, EnumDevices.USB_DEVICE_SPEECHMIKE_3210, EnumDevices.USB_DEVICE_PHILIPS_SPEECH_ONE }, all.DetectedDevices);
                Assert.Equal(new[] { EnumDevices.USB_DEVICE_PHILIPS_SPEECH_ONE }, all.DetectedButCantOpen);
                Assert.Equal(new[] {
                    Tuple.Create(EnumDevices.USB_DEVICE_SPEECHMIKE_3200, 3210, EnumDevices.USB_DEVICE_SPEECHMIKE_3210),
                    Tuple.Create(EnumDevices.USB_DEVICE_PHILIPS_SPEECH_ONE, 1111, EnumDevices.USB_DEVICE_NONE),
                    Tuple.Create(EnumDevices.USB_DEVICE_PHILIPS_SPEECH_ONE, 2222, EnumDevices.USB_DEVICE_NONE) }, all.LfhDetections);

                Assert.Equal(EnumDevices.USB_DEVICE_PHILIPS_ACC2320_FS, DNDevice.AutoDetectOne(d => d != EnumDevices.USB_DEVICE_PHILIPS_DPM9400));
            }
        }

        [Fact]
        public void LfhNumberIsQueriedAndFollowsARenumberedDevice()
        {
            using (var s = new StandIn())
            {
                s.Hid("dev", Philips, 0x0C1C);
                s.AnswerLfh("dev", "8B 0 0 0 C 8A");
                ILFHNumberedDevice lfh = s.Open(EnumDevices.USB_DEVICE_SPEECHMIKE_3200).LFHNumberedDevice;
                Assert.Equal(3210, lfh.LFHNumber);
                // The device reports a new number by itself (bytes 7 and 8 of a 0x87 report).
                Assert.True(StandIn.Until(() => lfh.LFHNumber == 3220, () => s.Send("dev", "87 0 0 0 0 0 0 C 94")));
            }
        }

        /// <summary>
        /// Battery low (byte 1), out of range (byte 3), docked (byte 5) where the device docks. The
        /// SpeechMike Air reads a state report whatever its byte 2, which its button reports use.
        /// </summary>
        [Theory]
        [InlineData(EnumDevices.USB_DEVICE_SPEECHMIKE_SMP4000, 0x0C1D, "88 2 0 1 0 1")]
        [InlineData(EnumDevices.USB_DEVICE_SPEECHMIKE_AIR_3000, 0x0BB8, "88 2 0 1")]
        public void BatteryAndWirelessStateComeWithStateUpdated(EnumDevices device, ushort product, string report)
        {
            using (var s = new StandIn())
            {
                s.Hid("dev", Philips, product);
                DNDevice dn = s.Open(device);
                int updates = 0;
                dn.StatefulDevice.StateUpdated += () => Interlocked.Increment(ref updates);
                Assert.True(StandIn.Until(() => updates > 0, () => s.Send("dev", report)));
                Assert.Equal(spmBatteryStatus.Low, dn.SpMWirelessDevice.GetBatteryStatus());
                Assert.Equal(spmWirelessStatus.OutOfRange, dn.SpMWirelessDevice.GetWirelessStatus());
                if (dn.SpMDockableDevice != null)
                    Assert.Equal(spmDockingStatus.Docked, dn.SpMDockableDevice.GetDockingStatus());
            }
        }

        [Fact]
        public void SerialFootSwitchPedalLinesBecomeMessagesAndDtrIsRaised()
        {
            using (var s = new StandIn())
            {
                string output = Path.Combine(s.Com("COM7"), "output");
                s.Open(EnumDevices.COM_DEVICE_VALRERIA_FS, "COM7");
                Assert.Equal(new[] { "DTR=1 RTS=0 BREAK=0" }, File.ReadAllLines(output));
                string[] lines = { "CTS=1", "CTS=0", "DSR=1", "DSR=0", "RLSD=1", "RLSD=0" };
                for (int i = 0; i < lines.Length; i++)
                {
                    s.Line("COM7", lines[i]);
                    s.WaitMessages(i + 1);
                }
                Assert.Equal("Rew_On Rew_Off Listen_On Listen_Off FF_On FF_Off", s.WaitMessages(6));
            }
        }

        [Fact]
        public void CloseEndsTheThreadAndHandlesAndAMissingDeviceCantBeOpened()
        {
            using (var s = new StandIn())
            {
                s.Hid("dev", Philips, 0x24B8);
                DNDevice dn = s.Open(EnumDevices.USB_DEVICE_PHILIPS_DPM9400);
                s.SendFirst("dev", "30");
                // The write handle, and the device thread under the name Linux keeps (15 characters).
                string[] held = { "hid/dev/output", "DPM9400_9450-De" };
                Assert.All(held, h => Assert.Contains(h, StandIn.Held()));
                dn.Close();
                Assert.True(StandIn.Until(() => !held.Any(StandIn.Held().Contains), null));
                Assert.Equal(EnumDevices.USB_DEVICE_NONE, DNDevice.GetCurrentDevice());

                Assert.Equal(DNDevice.EnumErrors.ERROR_CANT_OPEN, dn.Open(EnumDevices.USB_DEVICE_SPEECHMIKE_3200, null));
                Assert.Equal(DNDevice.EnumErrors.ERROR_CANT_OPEN, dn.Open(EnumDevices.COM_DEVICE_VALRERIA_FS, "COM9"));
            }
        }

        /// <summary>
        /// The Promic behind UACB.DLL: no identity, no open. The open turns PC mode on (0x91) and the
        /// three lights off (0x40, light); each input word gives the messages of its transition; an
        /// LED call writes its light command, and Close turns the lights and PC mode off (0x90).
        /// </summary>
        [Fact]
        public void PromicInputWordsBecomeMessagesAndLightsAndPcModeAreWritten()
        {
            using (var s = new StandIn())
            {
                string folder = s.Lib("UACB.DLL");
                File.WriteAllText(Path.Combine(folder, "ident"), "");
                s.Open(EnumDevices.USB_DEVICE_GRUNDIG_PROMIC, expected: DNDevice.EnumErrors.ERROR_CANT_OPEN);

                File.Delete(Path.Combine(folder, "output"));   // the failed open closed the device again
                File.WriteAllText(Path.Combine(folder, "ident"), "Promic");
                DNDevice dn = s.Open(EnumDevices.USB_DEVICE_GRUNDIG_PROMIC);
                // Record, released; rewind, back to start (a play press); start, back to stop.
                foreach (var (word, count) in new[] { ("256", 1), ("0", 2), ("3", 3), ("1", 6), ("0", 8) })
                {
                    s.LibLine("UACB.DLL", word);
                    s.WaitMessages(count);
                }
                Assert.Equal("Record_On Record_Off Rew_On Rew_Off Listen_On Listen_Off Stop_On Stop_Off", s.WaitMessages(8));
                dn.LEDController.SetLEDState(EnumLEDStatus.LEDRecordON);
                dn.Close();
                Assert.Equal(new[] { "91", "40 0", "40 1", "40 2", "41 0", "40 0", "40 1", "40 2", "90" }, File.ReadAllLines(Path.Combine(folder, "output")));
            }
        }

        /// <summary>
        /// An ODI recorder is claimed by the handle its open notification gives, its button events
        /// become messages (record is one press), and Close gives it back by its MCI strings.
        /// </summary>
        [Theory]
        [InlineData(EnumDevices.USB_DEVICE_OLYMPUS_DS3300)]
        [InlineData(EnumDevices.USB_DEVICE_OLYMPUS_DS4000)]
        public void OdiRecorderIsClaimedByItsHandleAndButtonEventsBecomeMessages(EnumDevices device)
        {
            using (var s = new StandIn())
            {
                string folder = s.Lib("OdiAPI.DLL");
                s.Lib("OdiOlDVR.DLL");
                File.WriteAllText(Path.Combine(folder, "handle"), "4660");
                DNDevice dn = s.Open(device);
                Assert.Equal(device, dn.UsedDevice);
                // Rew from REV, a mouse move, then Play: the move sends nothing and Play still ends the rewind.
                foreach (string line in new[] { "1532 1", "1531 1", "1531 2", "1539 1", "512 0", "1529 1" })
                    s.LibLine("OdiAPI.DLL", line);
                Assert.Equal("Record_On Record_Off FF_On FF_Off Rew_On Rew_Off Listen_On Listen_Off", s.WaitMessages(8, pump: true));
                dn.Close();
                Assert.Equal(new[] { "open OlymDev alias olymdev1 notify shareable device change",
                    "changemode olymdev1 wait devicehandle 4660 mode 12", "changemode olymdev1 wait devicehandle 4660 mode 2",
                    "buttondisable olymdev1 wait notify devicehandle 4660", "close olymdev1" }, File.ReadAllLines(Path.Combine(folder, "output")));
            }
        }

        [Fact]
        public void Rs24PedalEventsBecomeTheSubstituteMessages()
        {
            using (var s = new StandIn())
            {
                s.Lib("USBFootSW.DLL");
                s.Open(EnumDevices.USB_DEVICE_OLYMPUS_RS24_FS);
                // Left pedal pressed and released, then the centre one.
                foreach (string line in new[] { "1525 4", "1525 0x8004", "1525 8", "1525 0x8008" })
                    s.LibLine("USBFootSW.DLL", line);
                Assert.Equal("Rew_On Rew_Off FF_On FF_Off", s.WaitMessages(4, pump: true));
            }
        }

        /// <summary>
        /// A stand-in folder for one test (WINDOWS_STANDIN_DIR), the DNDevice opened on it and the
        /// messages it raised.
        /// </summary>
        sealed class StandIn : IDisposable
        {
            readonly string dir = Path.Combine(Path.GetTempPath(), "standin-" + Guid.NewGuid().ToString("N"));
            readonly ConcurrentQueue<DNDeviceMessageID> messages = new ConcurrentQueue<DNDeviceMessageID>();
            readonly DNDevice dn = new DNDevice("en-GB");
            volatile bool done;

            public StandIn()
            {
                Environment.SetEnvironmentVariable("WINDOWS_STANDIN_DIR", dir);
                dn.DeviceMessageEvent += messages.Enqueue;
            }

            public DNDevice Open(EnumDevices device, string port = null, DNDevice.EnumErrors expected = DNDevice.EnumErrors.ERROR_NOERROR)
            {
                Assert.Equal(expected, dn.Open(device, port));
                return dn;
            }

            /// <summary>One HID device with 65-byte reports and the output caps the Philips matchers ask for.</summary>
            public void Hid(string name, ushort vendor, ushort product)
            {
                string folder = Folder("hid", name);
                File.WriteAllText(Path.Combine(folder, "device"), $"vendor_id={vendor}\nproduct_id={product}\ninput_length=65\noutput_length=65\noutput_value_caps=1\noutput_data_indices=1\n");
            }

            public string Com(string port) => Folder("com", port);

            /// <summary>A vendor library's folder (stubs/windows-standin/lib.c).</summary>
            public string Lib(string name) => Folder("lib", name);

            public void LibLine(string name, string line) => Write(Path.Combine(dir, "lib", name, "input"), Encoding.ASCII.GetBytes(line + "\n"));

            string Folder(string kind, string name)
            {
                string folder = Path.Combine(dir, kind, name);
                Directory.CreateDirectory(folder);
                Process.Start(new ProcessStartInfo("mkfifo", Path.Combine(folder, "input")) { UseShellExecute = false }).WaitForExit();
                return folder;
            }

            /// <summary>Report ID 0 and the given leading bytes (hex), padded to 65 bytes.</summary>
            public static string Report(string hex) =>
                string.Join(" ", new[] { "0" }.Concat(hex.Split(' ')).Concat(Enumerable.Repeat("0", 64)).Take(65).Select(b => Convert.ToByte(b, 16).ToString("X")));

            public void Send(string device, string hex) =>
                Write(Path.Combine(dir, "hid", device, "input"), Report(hex).Split(' ').Select(b => Convert.ToByte(b, 16)).ToArray());

            public void Line(string port, string line) => Write(Path.Combine(dir, "com", port, "input"), Encoding.ASCII.GetBytes(line + "\n"));

            static void Write(string fifo, byte[] data)
            {
                using (var stream = new FileStream(fifo, FileMode.Open, FileAccess.Write))
                    stream.Write(data, 0, data.Length);
            }

            /// <summary>
            /// The device thread opens its read handle a moment after Open, and reports before that
            /// are lost, so the first report is repeated until it has given a message.
            /// </summary>
            public void SendFirst(string device, string hex) => Assert.True(Until(() => !messages.IsEmpty, () => Send(device, hex)));

            public string[] Output(string device)
            {
                string path = Path.Combine(dir, "hid", device, "output");
                byte[] data = File.Exists(path) ? File.ReadAllBytes(path) : new byte[0];
                return Enumerable.Range(0, data.Length / 65).Select(i => string.Join(" ", data.Skip(i * 65).Take(65).Select(b => b.ToString("X")))).ToArray();
            }

            /// <summary>Answers every LFH number query (0x8B) the device gets with the given report.</summary>
            public void AnswerLfh(string device, string reply) => Task.Run(() =>
            {
                for (int seen = 0; !done; Thread.Sleep(20))
                {
                    string[] sent = Output(device);
                    if (sent.Skip(seen).Any(report => report.StartsWith("0 8B ")))
                        Send(device, reply);
                    seen = sent.Length;
                }
            });

            /// <summary>With pump, this thread pumps the window messages that some devices get meanwhile.</summary>
            public string WaitMessages(int count, bool pump = false)
            {
                Until(() => { if (pump) Application.DoEvents(); return messages.Count >= count; }, null);
                return string.Join(" ", messages);
            }

            /// <summary>Repeats the step every 250 ms until the condition holds, for at most 5 s.</summary>
            public static bool Until(Func<bool> condition, Action step)
            {
                for (var watch = Stopwatch.StartNew(); watch.ElapsedMilliseconds < 5000; )
                {
                    step?.Invoke();
                    for (var slice = Stopwatch.StartNew(); slice.ElapsedMilliseconds < 250; Thread.Sleep(10))
                        if (condition())
                            return true;
                }
                return condition();
            }

            [DllImport("libc")]
            static extern int readlink(string path, byte[] buffer, int size);

            /// <summary>The files this process holds open and the names of its threads, one a line.</summary>
            public static string Held()
            {
                var held = new StringBuilder();
                var buffer = new byte[4096];
                foreach (string fd in Directory.GetFiles("/proc/self/fd"))
                {
                    int length = readlink(fd, buffer, buffer.Length);
                    if (length > 0)
                        held.AppendLine(Encoding.UTF8.GetString(buffer, 0, length));
                }
                foreach (string task in Directory.GetDirectories("/proc/self/task"))
                    try { held.Append(File.ReadAllText(Path.Combine(task, "comm"))); } catch (IOException) { }
                return held.ToString();
            }

            public void Dispose()
            {
                done = true;
                dn.Close();
                Environment.SetEnvironmentVariable("WINDOWS_STANDIN_DIR", null);
                Directory.Delete(dir, true);
            }
        }
    }
}
