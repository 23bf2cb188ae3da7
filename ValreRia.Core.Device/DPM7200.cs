
/*
 * Translates input reports from a HID recorder into button messages for the caller, and drives its
 * red and green LEDs through output reports. LED requests pass from SetLEDState to SetLEDStateEx,
 * which turns colour and mode into device codes. They then reach SetLEDs, which packs both LEDs'
 * two-bit modes into one control byte of the 64-byte SendingData buffer. HandleData reads
 * ReceiveData, stores any LFH number the device reports, and uses the shared OldState field to
 * turn a Play or Stop code into the release of the button reported before it. InitDevice switches
 * both LEDs off.
 */
namespace ValreRia.Core.Device
{
    internal class DPM7200 : HidRecorderDeviceBase, ILFHNumberedDevice
    {
        /// <summary>
        /// Button codes carried in byte 1 of a 0x80 input report. Record and EOL each have two
        /// codes, and both codes are handled the same way.
        /// </summary>
        private const int DPM7200StopPressed          = 0x01;
        private const int DPM7200PlayPressed          = 0x02;
        private const int DPM7200FastRewindPressed    = 0x10;
        private const int DPM7200FastForwardPressed   = 0x08;
        private const int DPM7200RecordPressed1       = 0x05;
        private const int DPM7200RecordPressed2       = 0x06;
        private const int DPM7200EOLPressed1          = 0x21;
        private const int DPM7200EOLPressed2          = 0x22;

        /// <summary>
        /// LED selectors for SetLEDs: 0 uses the low two bits of the control byte, and 1 uses the
        /// next two.
        /// </summary>
        private const int DPM7200LEDRed               = 0x00;
        private const int DPM7200LEDGreen             = 0x01;

        /// <summary>
        /// Two-bit LED mode codes. Because 0x03 means off, a control byte of 0x0F turns both LEDs
        /// off.
        /// </summary>
        private const int DPM7200LEDON                = 0x00;
        private const int DPM7200LEDOFF               = 0x03;
        private const int DPM7200LEDSLOW              = 0x01;
        private const int DPM7200LEDFAST              = 0x02;

        protected override string DeviceThreadName { get { return "DPM7200-DeviceThread"; } }

        public DPM7200()
            : base(EnumDevices.USB_DEVICE_PHILIPS_DPM7200, false)
        {
        }

        /// <summary>
        /// Clears both LEDs first, so only the LED named by the status stays lit. A status not
        /// listed here leaves red off. The Insert states map to orange, which SetLEDStateEx shows
        /// by driving green and red together.
        /// </summary>
        public override void SetLEDState(EnumLEDStatus LEDStatus, OperationMode mode = OperationMode.Neutral)
        {
            EnumLEDMode OnOff = EnumLEDMode.LEDOff;
            EnumLEDColor LED = EnumLEDColor.LEDRed;
            CleanupAllLED();

            switch (LEDStatus)
            {
                case EnumLEDStatus.LEDRecordON:
                    OnOff = EnumLEDMode.LEDOn;
                    LED = EnumLEDColor.LEDRed;
                    break;
                case EnumLEDStatus.LEDRecordOFF:
                    OnOff = EnumLEDMode.LEDOff;
                    LED = EnumLEDColor.LEDRed;
                    break;
                case EnumLEDStatus.LEDRecordBLINK:
                    OnOff = EnumLEDMode.LEDblinkFast;
                    LED = EnumLEDColor.LEDRed;
                    break;
                case EnumLEDStatus.LEDInsertON:
                    OnOff = EnumLEDMode.LEDOn;
                    LED = EnumLEDColor.LEDOrange;
                    break;
                case EnumLEDStatus.LEDInsertOFF:
                    OnOff = EnumLEDMode.LEDOff;
                    LED = EnumLEDColor.LEDOrange;
                    break;
                case EnumLEDStatus.LEDInsertBLINK:
                    OnOff = EnumLEDMode.LEDblinkFast;
                    LED = EnumLEDColor.LEDOrange;
                    break;
            }
            SetLEDStateEx(LED, OnOff);
        }

        public override void SetLEDStateEx(byte LEDNr, EnumLEDColor Color, EnumLEDMode Mode, OperationMode mode = OperationMode.Neutral)
        {
            // With these defaults, an unlisted mode turns the LED off and an unlisted colour
            // targets red.
            byte cModeOut = DPM7200LEDOFF;
            byte cLEDOut = DPM7200LEDRed;
            switch (Mode)
            {
                case EnumLEDMode.LEDblinkFast:
                    cModeOut = DPM7200LEDFAST;
                    break;
                case EnumLEDMode.LEDblinkSlow:
                     cModeOut = DPM7200LEDSLOW;
                     break;
                case EnumLEDMode.LEDOn:
                    cModeOut = DPM7200LEDON;
                    break;
                case EnumLEDMode.LEDOff:
                     cModeOut = DPM7200LEDOFF;
                     break;
            }
            // Orange and all-colours both set green first and then go on to set red with the same
            // mode, so they send two reports. Blue has no LED here, so nothing is sent for it.
            if (Color == EnumLEDColor.LEDOrange)
            {
                cLEDOut = DPM7200LEDGreen;
                SetLEDs(cLEDOut, cModeOut);
                cLEDOut = DPM7200LEDRed;
            }
            else if (Color == EnumLEDColor.LEDAllColors)
            {
                cLEDOut = DPM7200LEDGreen;
                SetLEDs(cLEDOut, cModeOut);
                cLEDOut = DPM7200LEDRed;
            }
            else if (Color == EnumLEDColor.LEDRed)
            {
                cLEDOut = DPM7200LEDRed;
            }
            else if (Color == EnumLEDColor.LEDGreen)
            {
                cLEDOut = DPM7200LEDGreen;
            }
            else if (Color == EnumLEDColor.LEDBlue)
            {
                return;
            }

            SetLEDs(cLEDOut, cModeOut);
            return;
        }

        public override void CleanupAllLED()
        {
            // Sets red and then green to mode 0x03. After the second report the control byte is
            // 0x0F.
            SetLEDs(0, 3);
            SetLEDs(1, 3);
        }

        /// <summary>
        /// Builds one output report with report ID 0, byte 0 = 0x03, and byte 1 holding the control
        /// bits: red in bits 0-1, green in bits 2-3. The bits come from Bytes[1] before the buffer
        /// is cleared, so the other LED's bits last written there are kept. For example, with
        /// Bytes[1] = 0x0F, green fast gives (0x0F &amp; 0x03) | (0x02 &lt;&lt; 2) = 0x0B, and red
        /// stays off.
        /// </summary>
        protected void SetLEDs(byte LED, byte Mode)
        {
            byte cControlBits = 0;
            switch (LED)
            {
                case DPM7200LEDRed:
                    SendingData.Bytes[1] = (byte)(SendingData.Bytes[1] & 0x0C);
                    cControlBits = (byte)(SendingData.Bytes[1] | Mode);
                    break;
                case DPM7200LEDGreen:
                    Mode = (byte)(Mode << 2);
                    SendingData.Bytes[1] = (byte)(SendingData.Bytes[1] & 0x03);
                    cControlBits = (byte)(SendingData.Bytes[1] | Mode);
                    break;
            }
            // Zeroing all 64 bytes keeps earlier data out of the report. This must come after the
            // control bits are computed, because the clearing wipes Bytes[1].
            for (int i = 0; i < 64; i++)
                SendingData.Bytes[i] = 0;
            SendingData.ReportID = 0;
            SendingData.Bytes[0] = 0x03;
            SendingData.Bytes[1] = cControlBits;
            SendCommandToDevice();
        }

        protected override bool Matches(THidDevice hidDevice)
        {
            // Device matching is delegated to the shared DPM6x00/8x00 check.
            return HidDeviceBase.MatchesP_DPM6x00_8x00(hidDevice);
        }

        protected override  void InitDevice()
        {
            CleanupAllLED();
        }

        protected override void HandleData()
        {
            DNDeviceMessageID msgID = DNDeviceMessageID.None;
            int nLFHNumber;
            try
            {
                // A 0x82 report carries the LFH number little-endian in bytes 1 and 2; for
                // example, 0x34 and 0x12 give 0x1234 = 4660. A value of zero leaves the stored
                // number unchanged. Errors here are swallowed so that button handling still runs.
                nLFHNumber = 0;
                if (ReceiveData.Bytes[0] == 0x82)
                {
                    nLFHNumber = ReceiveData.Bytes[2] * 256 + ReceiveData.Bytes[1];
                    if (nLFHNumber != 0)
                        LFHNumber = nLFHNumber;
                }
            }
            catch {; }

            // Only 0x80 reports carry buttons, so a 0x82 report stops here. A button code of 0 is
            // ignored and does not change OldState.
            if (ReceiveData.Bytes[0] != 0x80)
                return;
            if (ReceiveData.Bytes[1] == 0)
                return;

            switch (ReceiveData.Bytes[1])
            {
                    // A Play or Stop code also ends the button held before it, chosen from
                    // OldState. Combinations not listed leave msgID at None.
                    case DPM7200PlayPressed:
                        switch (OldState)
                        {
                            case DPM7200RecordPressed1:
                            case DPM7200RecordPressed2:
                                msgID = DNDeviceMessageID.Record_Off;
                                break;
                            case DPM7200EOLPressed1:
                            case DPM7200EOLPressed2:
                                msgID = DNDeviceMessageID.EOL_Off;
                                break;
                            // When rewind is released into Play, Rew_Off and Listen_On are sent
                            // here, and Listen_Off goes out with the final send below.
                            case DPM7200FastRewindPressed:
                                msgID = DNDeviceMessageID.Rew_Off;
                                SendMessageToCaller(msgID);
                                msgID = DNDeviceMessageID.Listen_On;
                                SendMessageToCaller(msgID);
                                msgID = DNDeviceMessageID.Listen_Off;
                                break;
                            case DPM7200StopPressed:
                                msgID = DNDeviceMessageID.Listen_On;
                                SendMessageToCaller(msgID);
                                msgID = DNDeviceMessageID.Listen_Off;
                                break;
                        }
                        break;

                    case DPM7200StopPressed:
                        switch (OldState)
                        {
                            case DPM7200RecordPressed1:
                            case DPM7200RecordPressed2:
                                msgID = DNDeviceMessageID.Record_Off;
                                break;
                            case DPM7200EOLPressed1:
                            case DPM7200EOLPressed2:
                                msgID = DNDeviceMessageID.EOL_Off;
                                break;
                            // When fast forward is released into Stop, FF_Off and Stop_On are sent
                            // here, and Stop_Off goes out with the final send.
                            case DPM7200FastForwardPressed:
                                msgID = DNDeviceMessageID.FF_Off;
                                SendMessageToCaller(msgID);
                                msgID = DNDeviceMessageID.Stop_On;
                                SendMessageToCaller(msgID);
                                msgID = DNDeviceMessageID.Stop_Off;
                                break;
                            case DPM7200PlayPressed:
                                msgID = DNDeviceMessageID.Stop_On;
                                SendMessageToCaller(msgID);
                                msgID = DNDeviceMessageID.Stop_Off;
                                break;
                        }
                        break;

                        // These codes report only the press; their release is reported later by
                        // Play or Stop.
                        case DPM7200FastForwardPressed:
                            msgID = DNDeviceMessageID.FF_On;
                            break;

                        case DPM7200FastRewindPressed:
                            msgID = DNDeviceMessageID.Rew_On;
                            break;

                        case DPM7200RecordPressed1:
                        case DPM7200RecordPressed2:
                            msgID = DNDeviceMessageID.Record_On;
                            break;

                        case DPM7200EOLPressed1:
                        case DPM7200EOLPressed2:
                            msgID = DNDeviceMessageID.EOL_On;
                            break;

            }

            // Every nonzero button code is remembered, including one not mapped above, so the next
            // Play or Stop sees it.
            OldState = ReceiveData.Bytes[1];

            // Sent even when msgID is still None.
            SendMessageToCaller(msgID);
        }
    }
}
