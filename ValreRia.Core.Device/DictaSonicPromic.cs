/*
 * Drives a button-and-LED recorder through a native library whose exported read and write
 * functions are loaded at run time and called with chip address 26 (I2C_CHIP_ADR). The constructor
 * loads the library, switches the device into PC mode, turns the LEDs off and starts a polling
 * thread. That thread runs Execute, which repeatedly reads the input state and passes it to
 * HandleData. HandleData turns changes of state into DNDeviceMessageID events. LED calls from
 * other threads wait on the StartWorking flag so their writes do not fall inside a poll's
 * write/read pair, and Close reverses the start-up steps.
 */
using System;
using System.Runtime.InteropServices;

namespace ValreRia.Core.Device
{
    internal class DictaSonicPromic : RecorderDeviceBaseClass, ICoreDevice, ILEDDevice
    {
        /// <summary>
        /// Bound by GetFunctionPointer during LoadUACBDLL; every device read goes through it with
        /// chip address 26.
        /// </summary>
        private TReadUACB ReadUACB;

        /// <summary>
        /// Bound by GetFunctionPointer; used for LED commands, PC-mode commands and the poll
        /// command.
        /// </summary>
        private TWriteUACB WriteUACB;

        /// <summary>
        /// Module handle of the loaded library; IntPtr.Zero means not loaded, which LoadUACBDLL and
        /// FreeUACBDLL both test.
        /// </summary>
        private IntPtr UACBlibPtr;

        /// <summary>
        /// True while Execute is between sending its read command and finishing the read; SetLED
        /// spins on it so a LED write cannot land inside that pair.
        /// </summary>
        private bool StartWorking;

        /// <summary>
        /// Milliseconds, set to 5 by the constructor; Execute waits this long after the poll
        /// command and twice as long after each read.
        /// </summary>
        private int SleepTime;

        /// <summary>
        /// These pm values match the literals in HandleData's switch; for example 256 is
        /// pmDictPressed and 257 pmDictStop.
        /// </summary>
        private const int pmStopPressed = 0;

        private const int pmFastRewindPressed = 3;

        private const int pmFastForwardPressed = 2;

        private const int pmStartPressed = 1;

        private const int pmDictPressed = 256;

        private const int pmInsertPressed = 768;

        private const int pmEOLPressed1 = 512;

        private const int pmEOLPressed2 = 513;

        private const int pmDictStart = 769;

        private const int pmDictStop = 257;

        /// <summary>
        /// SetLED's Mode argument uses 0, 1 and 2 as LED_OFF, LED_ON and LED_BLINKING, and its LED
        /// argument uses 0, 1 and 2 as LED_RED, LED_BLUE and LED_ORANGE.
        /// </summary>
        private const byte LED_OFF = 0;

        private const byte LED_ON = 1;

        private const byte LED_BLINKING = 2;

        private const byte LED_RED = 0;

        private const byte LED_BLUE = 1;

        private const byte LED_ORANGE = 2;

        /// <summary>
        /// The command bytes written below are 64 (I2C_CMD_DIGOUT, combined with a LED mode), 96
        /// (I2C_CMD_READ_INPUTS) and 144 (I2C_CMD_PC_MODE, combined with a mode).
        /// </summary>
        private const byte I2C_CMD_READ_IDENT = 16;

        private const byte I2C_CMD_DIGOUT = 64;

        private const byte I2C_CMD_READ_INPUTS = 96;

        private const byte I2C_CMD_PC_MODE = 144;

        private const byte I2C_CHIP_ADR = 26;

        private const byte PC_MODE_ON = 1;

        private const byte PC_MODE_OFF = 0;

        /// <summary>
        /// Raised only through SendMessageToCaller; because HandleData runs on the polling thread,
        /// handlers are called on that thread.
        /// </summary>
        public event DNDevice.DeviceMessageDelegate ThreadMessageEvent;

        public void SetLEDState(EnumLEDStatus LEDStatus, OperationMode mode = OperationMode.Neutral)
        {
            // A status that matches no case leaves red off, so it ends in SetLED(0, 0).
            EnumLEDMode aMode = EnumLEDMode.LEDOff;
            EnumLEDColor aColor = EnumLEDColor.LEDRed;
            switch (LEDStatus)
            {
                case EnumLEDStatus.LEDRecordON:
                    aMode = EnumLEDMode.LEDOn;
                    aColor = EnumLEDColor.LEDRed;
                    break;
                case EnumLEDStatus.LEDRecordOFF:
                    aMode = EnumLEDMode.LEDOff;
                    aColor = EnumLEDColor.LEDRed;
                    break;
                case EnumLEDStatus.LEDRecordBLINK:
                    aMode = EnumLEDMode.LEDblinkFast;
                    aColor = EnumLEDColor.LEDRed;
                    break;
                case EnumLEDStatus.LEDInsertON:
                    aMode = EnumLEDMode.LEDOn;
                    aColor = EnumLEDColor.LEDOrange;
                    break;
                case EnumLEDStatus.LEDInsertOFF:
                    aMode = EnumLEDMode.LEDOff;
                    aColor = EnumLEDColor.LEDOrange;
                    break;
                case EnumLEDStatus.LEDInsertBLINK:
                    aMode = EnumLEDMode.LEDblinkFast;
                    aColor = EnumLEDColor.LEDOrange;
                    break;
            }
            // For example, LEDInsertBLINK becomes orange with blinkFast, which SetLEDStateEx sends
            // as SetLED(2, 2).
            SetLEDStateEx(aColor, aMode);
        }

        public void SetLEDStateEx(EnumLEDColor Color, EnumLEDMode Mode, OperationMode mode = OperationMode.Neutral)
        {
            // Red maps to LED 0, orange to 2 and blue to 1. Off sends mode 0, on sends 1, and
            // either blink speed sends 2. A colour and mode pair matching no branch sends nothing.
            if (Color == EnumLEDColor.LEDRed && (byte)Mode == 0)
            {
                SetLED(0, 0);
            }
            else if (Color == EnumLEDColor.LEDRed && Mode == EnumLEDMode.LEDOn)
            {
                SetLED(0, 1);
            }
            else
            {
                // Reached only when red did not match as off or on; this condition is false
                // exactly for red with a blink mode, which goes to the else at the bottom and
                // sends SetLED(0, 2).
                if (Color != EnumLEDColor.LEDRed || (Mode != EnumLEDMode.LEDblinkFast && Mode != EnumLEDMode.LEDblinkSlow))
                {
                    if (Color == EnumLEDColor.LEDOrange && (byte)Mode == 0)
                    {
                        SetLED(2, 0);
                    }
                    else if (Color == EnumLEDColor.LEDOrange && Mode == EnumLEDMode.LEDOn)
                    {
                        SetLED(2, 1);
                    }
                    else
                    {
                        if (Color != EnumLEDColor.LEDOrange || (Mode != EnumLEDMode.LEDblinkFast && Mode != EnumLEDMode.LEDblinkSlow))
                        {
                            if (Color == EnumLEDColor.LEDBlue && (byte)Mode == 0)
                            {
                                SetLED(1, 0);
                            }
                            else if (Color == EnumLEDColor.LEDBlue && Mode == EnumLEDMode.LEDOn)
                            {
                                SetLED(1, 1);
                            }
                            else
                            {
                                if (Color != EnumLEDColor.LEDBlue || (Mode != EnumLEDMode.LEDblinkFast && Mode != EnumLEDMode.LEDblinkSlow))
                                {
                                    // AllColors applies the same mode to LEDs 0, 1 and 2; its off
                                    // case reuses CleanupAllLED.
                                    if (Color == EnumLEDColor.LEDAllColors && (byte)Mode == 0) CleanupAllLED();
                                    else if (Color == EnumLEDColor.LEDAllColors && Mode == EnumLEDMode.LEDOn)
                                    {
                                        SetLED(0, 1);
                                        SetLED(1, 1);
                                        SetLED(2, 1);
                                    }
                                    else if (Color == EnumLEDColor.LEDAllColors && (Mode == EnumLEDMode.LEDblinkFast || Mode == EnumLEDMode.LEDblinkSlow))
                                    {
                                        SetLED(0, 2);
                                        SetLED(1, 2);
                                        SetLED(2, 2);
                                    }
                                }
                                else SetLED(1, 2);
                            }
                        }
                        else SetLED(2, 2);
                    }
                }
                else SetLED(0, 2);
            }
        }

        /// <summary>
        /// The lights have no numbers; LEDNr is not read.
        /// </summary>
        public void SetLEDStateEx(byte LEDNr, EnumLEDColor Color, EnumLEDMode Mode, OperationMode mode = OperationMode.Neutral) => SetLEDStateEx(Color, Mode);

        /// <summary>
        /// LEDNr is not read; the mode is applied to every LED through the AllColors branch.
        /// </summary>
        public void SetLEDStateEx(byte LEDNr, EnumLEDMode Mode, OperationMode mode = OperationMode.Neutral) => SetLEDStateEx(EnumLEDColor.LEDAllColors, Mode);

        public void CleanupAllLED()
        {
            SetLED(0, 0);
            SetLED(1, 0);
            SetLED(2, 0);
        }

        /// <summary>
        /// Sends a two-byte write of command 64 combined with the mode, followed by the LED index;
        /// for example SetLED(2, 2) sends {66, 2}.
        /// </summary>
        protected void SetLED(byte LED, byte Mode)
        {
            int aSize;
            byte[] aWriteBuffer = new byte[2];
            // Byte size times length gives 2, the number of bytes copied to unmanaged memory and
            // passed to WriteUACB.
            aSize = Marshal.SizeOf(aWriteBuffer[0]) * aWriteBuffer.Length;
            aWriteBuffer[0] = (byte)(64 | Mode);
            aWriteBuffer[1] = LED;
            IntPtr aPointer = Marshal.AllocHGlobal(aSize);
            Marshal.Copy(aWriteBuffer, 0, aPointer, aSize);
            // Waits while the polling thread is mid-read, so this write does not fall between its
            // command and its read.
            while (StartWorking)
            {
                System.Threading.Thread.Sleep(1);
            }
            WriteUACB(26, 0, IntPtr.Zero, (ushort)aSize, aPointer);
            Marshal.FreeHGlobal(aPointer);
        }

        /// <summary>
        /// Turns a raw input word into messages by comparing it with OldState; releases are told
        /// apart by which press preceded them. For example, OldState 3 (rewind) followed by 1
        /// raises Rew_Off and Listen_On here, then Listen_Off at the end.
        /// </summary>
        protected void HandleData(int iTemp)
        {
            DNDeviceMessageID aDNMessage = DNDeviceMessageID.None;
            // Only the low 16 bits take part; values above 1000 after masking are dropped without
            // touching OldState.
            iTemp &= 0xFFFF;
            if (OldState != iTemp)
            {
                if (iTemp > 1000)
                {
                    return;
                }
                switch (iTemp)
                {
                    case 256:
                    case 257:
                        aDNMessage = DNDeviceMessageID.Record_On;
                        break;
                    case 512:
                    case 513:
                        aDNMessage = DNDeviceMessageID.EOL_On;
                        break;
                    case 768:
                    case 769:
                        aDNMessage = DNDeviceMessageID.InsOvwr_On;
                        break;
                    case 3:
                        aDNMessage = DNDeviceMessageID.Rew_On;
                        break;
                    case 2:
                        aDNMessage = DNDeviceMessageID.FF_On;
                        break;
                    case 1:
                        // Value 1 after 257, 769 or 513 closes that press; after 0 it raises
                        // Listen_On and then Listen_Off at the end.
                        switch (OldState)
                        {
                            case 257:
                                aDNMessage = DNDeviceMessageID.Record_Off;
                                break;
                            case 769:
                                aDNMessage = DNDeviceMessageID.InsOvwr_Off;
                                break;
                            case 513:
                                aDNMessage = DNDeviceMessageID.EOL_Off;
                                break;
                            case 3:
                                aDNMessage = DNDeviceMessageID.Rew_Off;
                                SendMessageToCaller(aDNMessage);
                                aDNMessage = DNDeviceMessageID.Listen_On;
                                SendMessageToCaller(aDNMessage);
                                aDNMessage = DNDeviceMessageID.Listen_Off;
                                break;
                            case 0:
                                {
                                    aDNMessage = DNDeviceMessageID.Listen_On;
                                    SendMessageToCaller(aDNMessage);
                                    aDNMessage = DNDeviceMessageID.Listen_Off;
                                    break;
                                }
                        }
                        break;
                    case 0:
                        // Value 0 after 256, 768 or 512 closes that press; after 2 it raises
                        // FF_Off, Stop_On and then Stop_Off; after 1 it raises Stop_On and then
                        // Stop_Off; any other previous state produces no message here.
                        switch (OldState)
                        {
                            case 256:
                                aDNMessage = DNDeviceMessageID.Record_Off;
                                break;
                            case 768:
                                aDNMessage = DNDeviceMessageID.InsOvwr_Off;
                                break;
                            case 512:
                                aDNMessage = DNDeviceMessageID.EOL_Off;
                                break;
                            case 2:
                                aDNMessage = DNDeviceMessageID.FF_Off;
                                SendMessageToCaller(aDNMessage);
                                aDNMessage = DNDeviceMessageID.Stop_On;
                                SendMessageToCaller(aDNMessage);
                                aDNMessage = DNDeviceMessageID.Stop_Off;
                                break;
                            default:
                                if (OldState != 1)
                                {
                                    break;
                                }
                                aDNMessage = DNDeviceMessageID.Stop_On;
                                SendMessageToCaller(aDNMessage);
                                aDNMessage = DNDeviceMessageID.Stop_Off;
                                break;
                        }
                        break;
                }
                // Every accepted value except 23 and 24 becomes the new OldState, including values
                // that produced no message.
                if (iTemp != 23 && iTemp != 24)
                {
                    OldState = iTemp;
                }
                SendMessageToCaller(aDNMessage);
            }
        }

        private void SendMessageToCaller(DNDeviceMessageID Message)
        {
            // Does nothing without a subscriber, and drops any message whose numeric value is
            // zero.
            if (this.ThreadMessageEvent != null)
            {
                if ((ushort)Message != 0)
                {
                    this.ThreadMessageEvent(Message);
                }
            }
        }

        /// <summary>
        /// Polling loop run on DeviceTrd. Each pass writes command 96, waits SleepTime, reads 3
        /// bytes into a 4-byte buffer and decodes them as an Int32. Because byte 3 is copied in as
        /// zero on every pass, the high byte is always zero. Both unmanaged buffers are allocated
        /// once here and freed only after the loop ends.
        /// </summary>
        protected void Execute()
        {
            int aSize;
            byte[] aWriteBuffer = new byte[2];
            byte[] aReadBuffer = new byte[4];
            // bThreadIsDown goes false while the loop runs and true after cleanup; Close waits for
            // it before freeing the library.
            bThreadIsDown = false;
            aSize = Marshal.SizeOf(aWriteBuffer[0]) * aWriteBuffer.Length;
            IntPtr aPointer2 = Marshal.AllocHGlobal(aSize);
            aWriteBuffer[0] = 96;
            Marshal.Copy(aWriteBuffer, 0, aPointer2, aSize);
            int aSize2 = Marshal.SizeOf(aReadBuffer[0]) * aReadBuffer.Length;
            IntPtr aPointer = Marshal.AllocHGlobal(aSize2);
            while (!TerminateMyThread)
            {
                try
                {
                    StartWorking = true;
                    WriteUACB(26, 0, IntPtr.Zero, 1, aPointer2);
                    System.Threading.Thread.Sleep(SleepTime);
                    // The whole 4-byte buffer, with 4 in its first byte and zero in the rest, is
                    // copied to unmanaged memory before each read.
                    aReadBuffer[0] = 4;
                    Marshal.Copy(aReadBuffer, 0, aPointer, aSize2);
                    ReadUACB(26, 0, IntPtr.Zero, 3, aPointer);
                    int iTemp = Marshal.ReadInt32(aPointer);
                    // Cleared before the longer pause, so waiting LED writes get a window of 2 *
                    // SleepTime (10 ms at the default) to run.
                    StartWorking = false;
                    System.Threading.Thread.Sleep(2 * SleepTime);
                    // A stop request made during the pause skips decoding of the last read.
                    if (!TerminateMyThread)
                    {
                        HandleData(iTemp);
                    }
                }
                catch
                {
                }
            }
            Marshal.FreeHGlobal(aPointer2);
            Marshal.FreeHGlobal(aPointer);
            bThreadIsDown = true;
        }

        /// <summary>
        /// Writes command 144 combined with the mode. Mode 0 returns true after SleepTime with no
        /// further check. For mode 1, 144 | 1 = 145 is sent, and then a 16-byte read is made with
        /// the byte 18 passed as the address argument. The result is true only when the zeroed
        /// reply buffer, read as an ANSI string, is not empty.
        /// </summary>
        protected bool SetPCMode(byte Mode)
        {
            int aSize;
            byte[] aWriteBuffer = new byte[2];
            byte[] Value = new byte[16];
            aWriteBuffer[0] = (byte)(144 | Mode);
            aSize = Marshal.SizeOf(aWriteBuffer[0]) * aWriteBuffer.Length;
            IntPtr aPointer = Marshal.AllocHGlobal(aSize);
            Marshal.Copy(aWriteBuffer, 0, aPointer, aSize);
            WriteUACB(26, 0, IntPtr.Zero, 1, aPointer);
            System.Threading.Thread.Sleep(SleepTime);
            if (Mode == 0) return true;
            aWriteBuffer[0] = 18;
            Marshal.Copy(aWriteBuffer, 0, aPointer, aSize);
            aSize = Marshal.SizeOf(Value[0]) * Value.Length;
            for (int index = 0; index < aSize; index++)
            {
                Value[index] = 0;
            }
            IntPtr aPointer2 = Marshal.AllocHGlobal(aSize);
            Marshal.Copy(Value, 0, aPointer2, aSize);
            ReadUACB(26, 1, aPointer, (ushort)aSize, aPointer2);
            string aPromicRead = Marshal.PtrToStringAnsi(aPointer2);
            Marshal.FreeHGlobal(aPointer);
            Marshal.FreeHGlobal(aPointer2);
            if (aPromicRead == "") return false; else return true;
        }

        /// <summary>
        /// Binds the named export to the delegate field chosen by aDelegateCastString. A missing
        /// export returns false. A cast string matching no case returns true without binding
        /// anything.
        /// </summary>
        protected bool GetFunctionPointer(string aDelegateCastString, string FunctionsName)
        {
            IntPtr iFunctionPointer = IntPtr.Zero;
            iFunctionPointer = Win32.GetProcAddress(UACBlibPtr, FunctionsName);
            if (iFunctionPointer == IntPtr.Zero)
            {
                return false;
            }
            switch (aDelegateCastString)
            {
                case "TReadUACB":
                    ReadUACB = (TReadUACB)Marshal.GetDelegateForFunctionPointer(iFunctionPointer, typeof(TReadUACB));
                    break;
                case "TWriteUACB":
                    WriteUACB = (TWriteUACB)Marshal.GetDelegateForFunctionPointer(iFunctionPointer, typeof(TWriteUACB));
                    break;
            }
            return true;
        }

        /// <summary>
        /// Returns true at once if the library is already loaded. Otherwise it loads the library
        /// and binds the read delegate, then the write delegate. If either lookup fails it returns
        /// false and leaves the library loaded.
        /// </summary>
        protected bool LoadUACBDLL()
        {
            if (UACBlibPtr.Equals(IntPtr.Zero))
            {
                UACBlibPtr = Win32.LoadLibrary("UACB.DLL");
                if (!UACBlibPtr.Equals(IntPtr.Zero))
                {
                    if (!GetFunctionPointer("TReadUACB", "_I2cRead@20"))
                    {
                        return false;
                    }
                    if (!GetFunctionPointer("TWriteUACB", "_I2cWrite@20"))
                    {
                        return false;
                    }
                    return true;
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Safe to call twice: the handle is reset to zero, so a second call does nothing.
        /// </summary>
        protected bool FreeUACBDLL()
        {
            if (!UACBlibPtr.Equals(IntPtr.Zero))
            {
                Win32.FreeLibrary(UACBlibPtr);
                UACBlibPtr = IntPtr.Zero;
            }
            return true;
        }

        /// <summary>
        /// The result is true on every path. If creating or starting the thread throws, the
        /// exception is swallowed and bThreadIsDown stays true.
        /// </summary>
        protected bool CreateThread()
        {
            try
            {
                bThreadIsDown = true;
                DeviceTrd = new System.Threading.Thread(this.Execute);
                DeviceTrd.Priority = System.Threading.ThreadPriority.AboveNormal;
                DeviceTrd.Name = "Grundig Promic-DeviceThread";
                DeviceTrd.IsBackground = true;
                DeviceTrd.Start();
                bThreadIsDown = false;
            }
            catch
            {
            }
            return true;
        }

        /// <summary>
        /// Any failed start-up step sets UsedDevice to USB_DEVICE_NONE. The order matters: the
        /// delegates must be bound before SetPCMode and CleanupAllLED call them, and the LEDs are
        /// cleared before the polling thread starts.
        /// </summary>
        public DictaSonicPromic(EnumDevices GivenDevice)
        {
            SleepTime = 5;
            UsedDevice = GivenDevice;
            UACBlibPtr = IntPtr.Zero;
            if (LoadUACBDLL())
            {
                if (SetPCMode(1))
                {
                    CleanupAllLED();
                    if (!CreateThread())
                    {
                        UsedDevice = EnumDevices.USB_DEVICE_NONE;
                        TerminateMyThread = true;
                        if (DeviceTrd != null)
                        {
                            DeviceTrd = null;
                        }
                        SetPCMode(0);
                        FreeUACBDLL();
                    }
                }
                else
                {
                    UsedDevice = EnumDevices.USB_DEVICE_NONE;
                }
            }
            else
            {
                UsedDevice = EnumDevices.USB_DEVICE_NONE;
            }
        }

        /// <summary>
        /// LEDs are cleared while the library is still loaded. Next comes the stop request, then PC
        /// mode 0, and then a wait until Execute reports bThreadIsDown. Freeing the library only
        /// after that wait keeps the thread from calling into an unloaded module. All exceptions
        /// are swallowed.
        /// </summary>
        public void Close()
        {
            try
            {
                bool threadExists = DeviceTrd != null;
                CleanupAllLED();
                TerminateMyThread = true;
                SetPCMode(0);
                if (threadExists)
                {
                    while (!bThreadIsDown)
                    {
                        System.Threading.Thread.Sleep(SleepTime);
                    }
                }
                if (DeviceTrd != null)
                {
                    DeviceTrd = null;
                }
                FreeUACBDLL();
            }
            catch
            {
            }
        }
    }
}
