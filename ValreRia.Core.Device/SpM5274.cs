/*
 * Turns raw HID reports from one dictation device model into button on/off messages and a stored
 * number, and drives the device's LEDs through output commands. HandleData reads the current
 * report in ReceiveData and takes a 16-bit value from 0x87 or 0x8B reports into LFHNumber. It then
 * compares the button byte with the value kept in OldState to choose an On or Off message for
 * SendMessageToCaller. LED changes flow from SetLEDState through CleanupAllLED and SetLEDStateEx.
 * There each color is first written into SendingData by Misc.GetLEDSendDataSpM2 and then sent, so
 * the fill must come before every SendCommandToDevice call.
 */
using System;

namespace ValreRia.Core.Device
{
    internal class SpM5274 : HidRecorderDeviceBase, ILFHNumberedDevice
    {
        protected override string DeviceThreadName
        {
            get
            {
                return "SpM5274-DeviceThread";
            }
        }

        /// <summary>
        /// Single-bit values of report byte 8; a press report is matched against one of these, and
        /// 0 marks a release.
        /// </summary>
        private const int spmEOL = 0x0020;
        private const int spmRecord = 0x0001;
        private const int spmInsOvwr = 0x0040;
        private const int spmRew = 0x0010;
        private const int spmFF = 0x0008;
        private const int spmListen = 0x0004;
        private const int spmKeyRelease = 0x0000;

        /// <summary>
        /// Output word kept between LED calls and handed by ref to Misc.GetLEDSendDataSpM2, so each
        /// call starts from whatever the previous call left there.
        /// </summary>
        private uint OLDLEDSendWORD;

        public SpM5274()
            : base(EnumDevices.USB_DEVICE_SPEECHMIKE_5274, false)
        {
        }

        /// <summary>
        /// Every request starts by switching the six red and green LEDs off, then lights only the
        /// ones the status names: Record states use LEDs 0 and 1 in red, and Insert states use LEDs
        /// 1 and 2 in both red and green. A status not listed here leaves every LED off.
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
        /// Orange is sent as red then green, and LEDAllColors as red, green then blue, each color
        /// as its own command, so one call causes one to three device writes.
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
        /// Issues six single-color off commands covering red and green on LEDs 0 to 2.
        /// </summary>
        public override void CleanupAllLED()
        {
            SetLEDStateEx(0, EnumLEDColor.LEDRed, EnumLEDMode.LEDOff);
            SetLEDStateEx(0, EnumLEDColor.LEDGreen, EnumLEDMode.LEDOff);
            SetLEDStateEx(1, EnumLEDColor.LEDRed, EnumLEDMode.LEDOff);
            SetLEDStateEx(1, EnumLEDColor.LEDGreen, EnumLEDMode.LEDOff);
            SetLEDStateEx(2, EnumLEDColor.LEDRed, EnumLEDMode.LEDOff);
            SetLEDStateEx(2, EnumLEDColor.LEDGreen, EnumLEDMode.LEDOff);

        }

        /// <summary>
        /// Calls the same base matcher as SpM5276.
        /// </summary>
        protected override bool Matches(THidDevice hidDevice)
        {
            return MatchesP_SpM526x_SpM527x(hidDevice);
        }

        protected override void HandleData()
        {
            DNDeviceMessageID DNDevice = DNDeviceMessageID.None;
            try
            {
                // LFH is read big-endian from two bytes whose position depends on the report ID in
                // byte 0; for 0x87, bytes 7 and 8 are tried first, e.g. 0x01 and 0x2C give
                // 1*256+44 = 300, and bytes 1 and 2 are used only if that result is 0.
                int LFH = 0;
                if (ReceiveData.Bytes[0] == Convert.ToInt32(0x87))
                {
                    LFH = ReceiveData.Bytes[7] * 256 + ReceiveData.Bytes[8];
                    if (0 == LFH)
                        LFH = ReceiveData.Bytes[1] * 256 + ReceiveData.Bytes[2];
                }
                else if (ReceiveData.Bytes[0] == Convert.ToInt32(0x8B))
                {
                    // 0x8B reports use bytes 4 and 5, falling back to bytes 6 and 7 when the first
                    // pair gives 0.
                    LFH = ReceiveData.Bytes[4] * 256 + ReceiveData.Bytes[5];
                    if (0 == LFH)
                        LFH = ReceiveData.Bytes[6] * 256 + ReceiveData.Bytes[7];
                }
                // A zero result keeps the previous LFHNumber, and any exception in this block is
                // swallowed before the assignment, which also leaves it unchanged.
                if (0 != LFH)
                    LFHNumber = LFH;
            }
            catch

            { }

            // Byte 8 is decoded for every report, whatever its ID. A press yields the matching On
            // message; a value with more than one bit set, such as 0x05, matches no case and
            // DNDevice stays None.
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
                // On a release the previous byte picks the Off message: Record 0x01 followed by
                // 0x00 gives Record_Off, and a second 0x00 finds OldState 0 and stays None.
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
            // Stored after decoding so the next report's release can be matched;
            // SendMessageToCaller is reached with None as well when nothing matched.
            OldState = ReceiveData.Bytes[8];
            SendMessageToCaller(DNDevice);
        }
    }
}
