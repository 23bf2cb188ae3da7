using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using ValreRia.Core.Device;

namespace DeviceExample
{
    /// <summary>
    /// Opens a device through DNDevice and prints every DeviceMessageEvent until Enter is pressed.
    /// Usage: DeviceExample [auto|list|&lt;EnumDevices name&gt;] [COMx] [remote] [sdk]; list only prints what
    /// DNDevice.AutoDetectAll finds.
    /// While open, "led LEDRecordON" (an EnumLEDStatus), "led 1 LEDRed LEDOn" (number, colour, mode),
    /// each with an optional OperationMode word at the end ("led LEDRecordON Insert"), and "cleanup"
    /// drive the LEDs.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            string deviceName = args.Length > 0 ? args[0] : "auto";
            if (deviceName == "list")
            {
                HidDeviceAutoDetector all = DNDevice.AutoDetectAll();
                Console.WriteLine("Detected: " + string.Join(", ", all.DetectedDevices));
                foreach (var lfh in all.LfhDetections)
                    Console.WriteLine("LFH number asked as " + lfh.Item1 + ": " + lfh.Item2 + ", model " + lfh.Item3);
                return 0;
            }
            EnumDevices device = deviceName == "auto"
                ? DNDevice.AutoDetectOne(d => true)
                : (EnumDevices)Enum.Parse(typeof(EnumDevices), deviceName, true);
            string comPort = Array.Find(args, a => a != deviceName && a.StartsWith("COM", StringComparison.OrdinalIgnoreCase));

            using (var dnDevice = new DNDevice("en-GB")
            {
                EnableRDPRemoteDevices = Array.IndexOf(args, "remote") >= 0,
                EnableSDK = Array.IndexOf(args, "sdk") >= 0
            })
            {
                dnDevice.DeviceMessageEvent += message => Console.WriteLine("Message: " + message);
                DNDevice.EnumErrors result = dnDevice.Open(device, comPort);
                Console.WriteLine("Open " + device + ": " + result + ", used device " + dnDevice.UsedDevice);
                if ((result & DNDevice.EnumErrors.ERROR_CANT_OPEN) != 0)
                    return 1;
                if (dnDevice.StatefulDevice != null)
                    dnDevice.StatefulDevice.StateUpdated += () => Console.WriteLine("State updated" + (dnDevice.SpMWirelessDevice == null ? "" :
                        ": battery " + dnDevice.SpMWirelessDevice.GetBatteryStatus() + ", wireless " + dnDevice.SpMWirelessDevice.GetWirelessStatus()));
                if (dnDevice.LFHNumberedDevice != null)
                    Console.WriteLine("LFH number: " + dnDevice.LFHNumberedDevice.LFHNumber);

                string line;
                while (!string.IsNullOrEmpty(line = ReadLine()))
                {
                    string[] words = line.Split(' ');
                    // An OperationMode word at the end goes to the LED call as its last argument.
                    OperationMode mode = OperationMode.Neutral;
                    if (words.Length > 2 && Enum.TryParse(words[words.Length - 1], out mode))
                        Array.Resize(ref words, words.Length - 1);
                    ILEDDevice leds = dnDevice.LEDController;
                    if (leds == null)
                        Console.WriteLine("This device has no LEDs.");
                    else if (words[0] == "cleanup")
                        leds.CleanupAllLED();
                    else if (words[0] == "led" && words.Length == 2)
                        leds.SetLEDState((EnumLEDStatus)Enum.Parse(typeof(EnumLEDStatus), words[1]), mode);
                    else if (words[0] == "led" && words.Length == 4)
                        leds.SetLEDStateEx(byte.Parse(words[1]), (EnumLEDColor)Enum.Parse(typeof(EnumLEDColor), words[2]),
                            (EnumLEDMode)Enum.Parse(typeof(EnumLEDMode), words[3]), mode);
                    else
                        Console.WriteLine("Commands: led <EnumLEDStatus> [<OperationMode>] | led <nr> <EnumLEDColor> <EnumLEDMode> [<OperationMode>] | cleanup; Enter ends.");
                }
                dnDevice.Close();
            }
            return 0;
        }

        /// <summary>
        /// Reads a line while this thread pumps window messages: the devices behind vendor libraries
        /// (ODI recorders, the RS24/RS26 foot switch) send theirs to a window made on this thread.
        /// Without a display Mono's Windows Forms can't start, and no such window exists either.
        /// </summary>
        static string ReadLine()
        {
            Task<string> line = Task.Run(Console.ReadLine);
            while (pump && !line.Wait(20))
                try { Application.DoEvents(); }
                catch (TypeInitializationException) { pump = false; }
            return line.Result;
        }

        static bool pump = true;
    }
}
