/*
 * Decodes HID reports from a dictation device model that has four function keys besides the usual
 * buttons, and drives its LEDs, including four blue ones. HandleData first takes a 16-bit value
 * from 0x87 or 0x8B reports into LFHNumber, then decodes only 0x80 reports. In those, byte 7 holds
 * the function keys, tracked in OldStateF_Tasten, and byte 8 holds the other buttons, tracked in
 * OldState. A pending function-key press takes priority, so its release is handled before byte 8
 * is read again. LED output follows the same path as SpM5274: SetLEDState clears, then
 * SetLEDStateEx fills SendingData through Misc.GetLEDSendDataSpM2 and sends it.
 */
using System;

namespace ValreRia.Core.Device
{
    internal class SpM5276 : HidRecorderDeviceBase, ILFHNumberedDevice
    {
        protected override string DeviceThreadName
        {
            get
            {
                return "SpM5276-DeviceThread";
            }
        }

        /// <summary>
        /// Button bits of byte 8. The function-key constants below reuse the same numbers (0x04,
        /// 0x08, 0x10) because they are read from byte 7, so the two sets only make sense against
        /// their own byte.
        /// </summary>
        private const int spmRecord = 0x0001;
        private const int spmListen = 0x0004;
        private const int spmFF = 0x0008;
        private const int spmRew = 0x0010;
        private const int spmEOL = 0x0020;
        private const int spmInsOvwr = 0x0040;
        private const int spmKeyRelease = 0x0000;
        private const int spmFunction1Pressed = 0x0002;
        private const int spmFunction2Pressed = 0x0004;
        private const int spmFunction3Pressed = 0x0008;
        private const int spmFunction4Pressed = 0x0010;
        private const int spmFunctionsReleased = 0x0000;

        /// <summary>
        /// Holds the previous byte-7 value, with 1956 added when a function key bit was present.
        /// Example: at the start the field is 0, and F2 pressed stores 2 + 1956 = 1958. On the
        /// following release, 1958 - 1956 = 2 selects F2_Off.
        /// </summary>
        private int OldStateF_Tasten;

        /// <summary>
        /// Output word kept between LED calls and passed by ref to Misc.GetLEDSendDataSpM2 on every
        /// write.
        /// </summary>
        private uint OLDLEDSendWORD;

        public SpM5276()
            : base(EnumDevices.USB_DEVICE_SPEECHMIKE_5276, false)
        {
        }

        /// <summary>
        /// All ten LEDs are switched off first. The Record and Insert states then light the same
        /// red and green LEDs 0 to 2 as on SpM5274, and the blue LEDs 3 to 6 stay off for every
        /// status.
        /// </summary>
        public override void SetLEDState(EnumLEDStatus LEDStatus, OperationMode mode = OperationMode.Neutral)
        {
            EnumLEDMode ledStatus = EnumLEDMode.LEDOff;
            EnumLEDColor color = EnumLEDColor.LEDRed;
            byte led = 0;
            CleanupAllLED();
            switch (LEDStatus)
            {
                case EnumLEDStatus.LEDRecordON:
                    led = 0;
                    color = EnumLEDColor.LEDRed;
                    ledStatus = EnumLEDMode.LEDOn;
                    SetLEDStateEx(led, color, ledStatus);
                    led = 1;
                    SetLEDStateEx(led, color, ledStatus);
                    break;
                case EnumLEDStatus.LEDRecordOFF:
                    led = 0;
                    color = EnumLEDColor.LEDRed;
                    ledStatus = EnumLEDMode.LEDOff;
                    SetLEDStateEx(led, color, ledStatus);
                    led = 1;
                    SetLEDStateEx(led, color, ledStatus);
                    break;
                case EnumLEDStatus.LEDRecordBLINK:
                    led = 0;
                    color = EnumLEDColor.LEDRed;
                    ledStatus = EnumLEDMode.LEDblinkFast;
                    SetLEDStateEx(led, color, ledStatus);
                    led = 1;
                    SetLEDStateEx(led, color, ledStatus);
                    break;
                case EnumLEDStatus.LEDInsertON:
                    ledStatus = EnumLEDMode.LEDOn;
                    led = 1;
                    color = EnumLEDColor.LEDRed;
                    SetLEDStateEx(led, color, ledStatus);
                    led = 2;
                    SetLEDStateEx(led, color, ledStatus);
                    led = 1;
                    color = EnumLEDColor.LEDGreen;
                    SetLEDStateEx(led, color, ledStatus);
                    led = 2;
                    SetLEDStateEx(led, color, ledStatus);
                    break;
                case EnumLEDStatus.LEDInsertOFF:
                    ledStatus = EnumLEDMode.LEDOff;
                    led = 1;
                    color = EnumLEDColor.LEDRed;
                    SetLEDStateEx(led, color, ledStatus);
                    led = 2;
                    SetLEDStateEx(led, color, ledStatus);
                    led = 1;
                    color = EnumLEDColor.LEDGreen;
                    SetLEDStateEx(led, color, ledStatus);
                    led = 2;
                    SetLEDStateEx(led, color, ledStatus);
                    break;
                case EnumLEDStatus.LEDInsertBLINK:
                    ledStatus = EnumLEDMode.LEDblinkFast;
                    led = 1;
                    color = EnumLEDColor.LEDRed;
                    SetLEDStateEx(led, color, ledStatus);
                    led = 2;
                    SetLEDStateEx(led, color, ledStatus);
                    led = 1;
                    color = EnumLEDColor.LEDGreen;
                    SetLEDStateEx(led, color, ledStatus);
                    led = 2;
                    SetLEDStateEx(led, color, ledStatus);
                    break;
            }
        }

        /// <summary>
        /// Each color goes out as its own command: one write for a plain color, two for orange
        /// (red, then green), and three for LEDAllColors (red, green, blue), with SendingData
        /// refilled before each send.
        /// </summary>
        public override void SetLEDStateEx(byte LEDNr, EnumLEDColor Color, EnumLEDMode Mode, OperationMode mode = OperationMode.Neutral)
        {
            if (Color == EnumLEDColor.LEDOrange)
            {
                Misc.GetLEDSendDataSpM2(LEDNr, EnumLEDColor.LEDRed, Mode, ref OLDLEDSendWORD, ref SendingData);
                SendCommandToDevice();
                Misc.GetLEDSendDataSpM2(LEDNr, EnumLEDColor.LEDGreen, Mode, ref OLDLEDSendWORD, ref SendingData);

            }
            else if (Color == EnumLEDColor.LEDAllColors)
            {
                Misc.GetLEDSendDataSpM2(LEDNr, EnumLEDColor.LEDRed, Mode, ref OLDLEDSendWORD, ref SendingData);
                SendCommandToDevice();
                Misc.GetLEDSendDataSpM2(LEDNr, EnumLEDColor.LEDGreen, Mode, ref OLDLEDSendWORD, ref SendingData);
                SendCommandToDevice();
                Misc.GetLEDSendDataSpM2(LEDNr, EnumLEDColor.LEDBlue, Mode, ref OLDLEDSendWORD, ref SendingData);
            }
            else
            {
                Misc.GetLEDSendDataSpM2(LEDNr, Color, Mode, ref OLDLEDSendWORD, ref SendingData);
            }
            SendCommandToDevice();
        }

        /// <summary>
        /// Ten off commands: red and green on LEDs 0 to 2, then blue on LEDs 3 to 6, each sent
        /// separately.
        /// </summary>
        public override void CleanupAllLED()
        {
            SetLEDStateEx(0, EnumLEDColor.LEDRed, EnumLEDMode.LEDOff);
            SetLEDStateEx(0, EnumLEDColor.LEDGreen, EnumLEDMode.LEDOff);
            SetLEDStateEx(1, EnumLEDColor.LEDRed, EnumLEDMode.LEDOff);
            SetLEDStateEx(1, EnumLEDColor.LEDGreen, EnumLEDMode.LEDOff);
            SetLEDStateEx(2, EnumLEDColor.LEDRed, EnumLEDMode.LEDOff);
            SetLEDStateEx(2, EnumLEDColor.LEDGreen, EnumLEDMode.LEDOff);
            SetLEDStateEx(3, EnumLEDColor.LEDBlue, EnumLEDMode.LEDOff);
            SetLEDStateEx(4, EnumLEDColor.LEDBlue, EnumLEDMode.LEDOff);
            SetLEDStateEx(5, EnumLEDColor.LEDBlue, EnumLEDMode.LEDOff);
            SetLEDStateEx(6, EnumLEDColor.LEDBlue, EnumLEDMode.LEDOff);

        }

        /// <summary>
        /// Calls the same base matcher as SpM5274.
        /// </summary>
        protected override bool Matches(THidDevice hidDevice)
        {
            return MatchesP_SpM526x_SpM527x(hidDevice);
        }

        protected override void HandleData()
        {
            // Starts as None and stays None for any byte value that no case below matches.
            DNDeviceMessageID DNDevice = DNDeviceMessageID.None;
            try
            {
                // Same LFH extraction as SpM5274: big-endian pairs chosen by report ID, a zero
                // keeps the previous LFHNumber, and exceptions are swallowed.
                int LFH = 0;
                if (ReceiveData.Bytes[0] == Convert.ToInt32(0x87))
                {
                    LFH = ReceiveData.Bytes[7] * 256 + ReceiveData.Bytes[8];
                    if (0 == LFH)
                        LFH = ReceiveData.Bytes[1] * 256 + ReceiveData.Bytes[2];
                }
                else if (ReceiveData.Bytes[0] == Convert.ToInt32(0x8B))
                {
                    LFH = ReceiveData.Bytes[4] * 256 + ReceiveData.Bytes[5];
                    if (0 == LFH)
                        LFH = ReceiveData.Bytes[6] * 256 + ReceiveData.Bytes[7];
                }
                if (0 != LFH)
                    LFHNumber = LFH;
            }
            catch
            { }

            // Only 0x80 reports carry key state here; 0x87 and 0x8B reports end after the LFH
            // update without sending any message.
            if (ReceiveData.Bytes[0] != Convert.ToInt32(0x80))
                return;

            // The function-key path runs while byte 7 shows a key or a press is still pending
            // (stored value 1956 or more); otherwise byte 8 is decoded. In the function-key path,
            // byte 8 and OldState are not read or changed for that report.
            if ((ReceiveData.Bytes[7] != spmKeyRelease) || (OldStateF_Tasten >= 1956))
            {
                // A single function bit gives its On message; a combination such as 0x06 matches
                // no case and stays None, yet still stores 0x06 + 1956 = 1962.
                switch (ReceiveData.Bytes[7])
                {
                    case spmFunction1Pressed:
                        DNDevice = DNDeviceMessageID.F1_On;
                        break;
                    case spmFunction2Pressed:
                        DNDevice = DNDeviceMessageID.F2_On;
                        break;
                    case spmFunction3Pressed:
                        DNDevice = DNDeviceMessageID.F3_On;
                        break;
                    case spmFunction4Pressed:
                        DNDevice = DNDeviceMessageID.F4_On;
                        break;
                    case spmKeyRelease:
                        // Removing the offset recovers the last pressed byte: F3 stored as 0x08 +
                        // 1956 = 1964 gives 8 and F3_Off, while the 1962 case above gives 6 and
                        // stays None.
                        switch (OldStateF_Tasten - 1956)
                        {
                            case spmFunction1Pressed:
                                DNDevice = DNDeviceMessageID.F1_Off;
                                break;
                            case spmFunction2Pressed:
                                DNDevice = DNDeviceMessageID.F2_Off;
                                break;
                            case spmFunction3Pressed:
                                DNDevice = DNDeviceMessageID.F3_Off;
                                break;
                            case spmFunction4Pressed:
                                DNDevice = DNDeviceMessageID.F4_Off;
                                break;
                        }
                        break;
                }
                // The offset is added whenever a function key bit is present. A release report
                // stores the raw byte instead, so no release is pending afterwards.
                if (ReceiveData.Bytes[7] != spmFunctionsReleased)
                {
                    OldStateF_Tasten = ReceiveData.Bytes[7] + 1956;
                }
                else
                {
                    // Stores 0, so the next all-zero report falls through to the byte 8 path
                    // instead of producing another Off.
                    OldStateF_Tasten = ReceiveData.Bytes[7];
                }
            }

            else
            {
                // Same button decoding as SpM5274: a single bit gives its On message, 0 uses
                // OldState to pick the Off message, and any other value stays None.
                switch (ReceiveData.Bytes[8])
                {
                    case spmRew:
                        DNDevice = DNDeviceMessageID.Rew_On;
                        break;
                    case spmFF:
                        DNDevice = DNDeviceMessageID.FF_On;
                        break;
                    case spmListen:
                        DNDevice = DNDeviceMessageID.Listen_On;
                        break;
                    case spmEOL:
                        DNDevice = DNDeviceMessageID.EOL_On;
                        break;
                    case spmRecord:
                        DNDevice = DNDeviceMessageID.Record_On;
                        break;
                    case spmInsOvwr:
                        DNDevice = DNDeviceMessageID.InsOvwr_On;
                        break;
                    case spmKeyRelease:
                        switch (OldState)
                        {
                            case spmRew:
                                DNDevice = DNDeviceMessageID.Rew_Off;
                                break;
                            case spmFF:
                                DNDevice = DNDeviceMessageID.FF_Off;
                                break;
                            case spmListen:
                                DNDevice = DNDeviceMessageID.Listen_Off;
                                break;
                            case spmEOL:
                                DNDevice = DNDeviceMessageID.EOL_Off;
                                break;
                            case spmRecord:
                                DNDevice = DNDeviceMessageID.Record_Off;
                                break;
                            case spmInsOvwr:
                                DNDevice = DNDeviceMessageID.InsOvwr_Off;
                                break;

                        }
                        break;
                }
                // OldState is updated only on reports handled by this branch, never in the
                // function-key path.
                OldState = ReceiveData.Bytes[8];
            }
            // Reached for every 0x80 report, including ones that leave DNDevice at None.
            SendMessageToCaller(DNDevice);
        }
    }
}
