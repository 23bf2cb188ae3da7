/*
 * Drives the two LEDs and decodes the buttons of a HID dictation device that uses the same LED
 * report layout. SetLEDState and SetLEDStateEx choose hardware LED and mode codes. SetLEDs packs
 * both LEDs' two-bit modes into byte 1 of a 64-byte report. HandleData accepts reports whose byte
 * 0 is 0x80 and whose byte 1 is non-zero, uses DataB2 to skip the report that follows one with a
 * non-zero byte 2, and maps byte 1 against OldState into On and Off messages.
 */
using ValreRia.Core;

namespace ValreRia.Core.Device
{
    // The D9620 is in DPM 95x0 mode
    internal class DPM9520_9620 : HidRecorderDeviceBase
    {
        #region Private Fields
        /// <summary>
        /// Set when a report has a non-zero byte 2; the next report that passes the byte 0 and byte
        /// 1 checks is dropped and the flag is cleared.
        /// </summary>
        private bool DataB2;

        /// <summary>
        /// Button codes in byte 1, which HandleData matches as literals. HandleData also takes 0x6
        /// as record. The shoulder codes 0x41 and 0x81 have no case of their own and are only
        /// remembered in OldState.
        /// </summary>
        private const int DPM9620InsertPressed = 0x1;
        private const int DPM9620StopPressed = 0x1;
        private const int DPM9620RecordPressed1 = 0x5;
        private const int DPM9620PlayPressed = 0x2;
        private const int DPM9620FastRewindPressed = 0x10;
        private const int DPM9620FastForwardPressed = 0x8;
        private const int DPM9620EOLPressed1 = 0x21;
        private const int DPM9620EOLPressed2 = 0x22;
        private const int DPM9620Sholder1 = 0x41;
        private const int DPM9620Sholder2 = 0x81;
        /// <summary>
        /// LED selectors: red's two-bit mode goes in bits 0-1 of the LED byte, green's in bits 2-3.
        /// </summary>
        private const int DPM9620LEDRed = 0;
        private const int DPM9620LEDGreen = 1;

        /// <summary>
        /// Hardware mode codes; off is 3, so both LEDs off is 0x0F.
        /// </summary>
        private const int DPM9620LEDON = 0;
        private const int DPM9620LEDOFF = 3;
        private const int DPM9620LEDSLOW = 1;
        private const int DPM9620LEDFAST = 2;
        #endregion

        #region Public Properties

        protected override string DeviceThreadName => "DPM9520_9620-DeviceThread";

        #endregion

        #region Constructor
        public DPM9520_9620(EnumDevices givenDevice) : base(givenDevice, false)
        {
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Turns both LEDs off before applying the status. An unlisted status keeps red and off, so
        /// the LEDs stay dark.
        /// </summary>
        public override void SetLEDState(EnumLEDStatus LEDStatus, OperationMode mode = OperationMode.Neutral)
        {
            EnumLEDMode ledMode = EnumLEDMode.LEDOff;
            EnumLEDColor ledColor = EnumLEDColor.LEDRed;

            CleanupAllLED();

            switch (LEDStatus)
            {
                case EnumLEDStatus.LEDRecordON:
                    ledMode = EnumLEDMode.LEDOn;
                    ledColor = EnumLEDColor.LEDRed;
                    break;
                case EnumLEDStatus.LEDRecordOFF:
                    ledMode = EnumLEDMode.LEDOff;
                    ledColor = EnumLEDColor.LEDRed;
                    break;
                case EnumLEDStatus.LEDRecordBLINK:
                    ledMode = EnumLEDMode.LEDblinkFast;
                    ledColor = EnumLEDColor.LEDRed;
                    break;
                case EnumLEDStatus.LEDInsertON:
                    ledMode = EnumLEDMode.LEDOn;
                    ledColor = EnumLEDColor.LEDOrange;
                    break;
                case EnumLEDStatus.LEDInsertOFF:
                    ledMode = EnumLEDMode.LEDOff;
                    ledColor = EnumLEDColor.LEDOrange;
                    break;
                case EnumLEDStatus.LEDInsertBLINK:
                    ledMode = EnumLEDMode.LEDblinkFast;
                    ledColor = EnumLEDColor.LEDOrange;
                    break;
            }

            SetLEDStateEx(ledColor, ledMode, OperationMode.Neutral);
        }

        public override void SetLEDStateEx(byte LEDNr, EnumLEDColor Color, EnumLEDMode Mode, OperationMode mode = OperationMode.Neutral)
        {
            // Red and off are the fallbacks for unlisted colours and modes.
            byte hwMode = (byte)DPM9620LEDOFF;
            byte hwLed = (byte)DPM9620LEDRed;

            switch (Mode)
            {
                case EnumLEDMode.LEDblinkFast:
                    hwMode = (byte)DPM9620LEDFAST;
                    break;
                case EnumLEDMode.LEDblinkSlow:
                    hwMode = (byte)DPM9620LEDSLOW;
                    break;
                case EnumLEDMode.LEDOn:
                    hwMode = (byte)DPM9620LEDON;
                    break;
                case EnumLEDMode.LEDOff:
                    hwMode = (byte)DPM9620LEDOFF;
                    break;
            }

            // Orange and all-colours drive green first and then red with the same mode; the red
            // half is sent by the SetLEDs call at the end.
            if (Color == EnumLEDColor.LEDOrange)
            {
                hwLed = (byte)DPM9620LEDGreen;
                // stop and record led seamlessly in orange
                SetLEDs(hwLed, hwMode);
                hwLed = (byte)DPM9620LEDRed;
            }
            else if (Color == EnumLEDColor.LEDAllColors)
            {
                hwLed = (byte)DPM9620LEDGreen;
                // stop and record led seamlessly in orange
                SetLEDs(hwLed, hwMode);
                hwLed = (byte)DPM9620LEDRed;
            }
            else if (Color == EnumLEDColor.LEDRed)
            {
                hwLed = (byte)DPM9620LEDRed;
            }
            else if (Color == EnumLEDColor.LEDGreen)
            {
                hwLed = (byte)DPM9620LEDGreen;
            }
            else if (Color == EnumLEDColor.LEDBlue)
            {
                // no blue LED available
                return;
            }

            SetLEDs(hwLed, hwMode);
        }

        /// <summary>
        /// Leaves 0x0F in SendingData.Bytes[1] as the base for the next merge.
        /// </summary>
        public override void CleanupAllLED()
        {
            SetLEDs((byte)DPM9620LEDRed, (byte)DPM9620LEDOFF);
            SetLEDs((byte)DPM9620LEDGreen, (byte)DPM9620LEDOFF);
        }

        /// <summary>
        /// Changes one LED's field and keeps the other's, using SendingData.Bytes[1] from the
        /// previous send. Red masks with 0x0C and ORs the mode into bits 0-1. Green shifts the mode
        /// left by 2 and masks with 0x3. Example: from 0x0F, green on gives 0x03, then red slow
        /// gives 0x01.
        /// </summary>
        protected void SetLEDs(byte LED, byte Mode)
        {
            byte modeAndLed = 0;

            switch (LED)
            {
                case (byte)DPM9620LEDRed:
                    SendingData.Bytes[1] &= 0x0C;
                    modeAndLed = (byte)(SendingData.Bytes[1] | Mode);
                    break;

                case (byte)DPM9620LEDGreen:
                    Mode <<= 2;
                    SendingData.Bytes[1] &= 0x3;
                    modeAndLed = (byte)(SendingData.Bytes[1] | Mode);
                    break;
            }

            // The buffer is cleared only after the old byte 1 has been merged above.
            for (int i = 0; i < 64; i++)
                SendingData.Bytes[i] = 0;

            SendingData.ReportID = 0;
            SendingData.Bytes[0] = 0x03;
            SendingData.Bytes[1] = modeAndLed;

            SendCommandToDevice();
        }

        protected override bool Matches(THidDevice hidDevice)
        {
            return HidDeviceBase.MatchesP_DPM95x0_96x0(hidDevice);
        }

        /// <summary>
        /// Both LEDs off at start, which also gives SetLEDs a known byte 1 to merge with.
        /// </summary>
        protected override void InitDevice()
        {
            CleanupAllLED();
        }

        /// <summary>
        /// Maps byte 1 of each accepted report against OldState. A new code gives an On message.
        /// Stop (0x1) or play (0x2) after another code gives that code's Off, or a stop or listen
        /// click.
        /// </summary>
        protected override void HandleData()
        {
            DNDeviceMessageID message = DNDeviceMessageID.None;

            // we only are interested in Reply Indicator 0x80

            if (ReceiveData.Bytes[0] != 0x80)
                return;

            // here we are not interested in 0x0 messages

            if (ReceiveData.Bytes[1] == 0x0)
                return;

            // The flag is cleared only by a report that reaches this point.
            if (DataB2)
            {
                // discard msg ..... it is the second face indicator... can't destinguish left or right...
                DataB2 = false;
                return;
            }

            // The report with the non-zero byte 2 is dropped as well, and OldState is not updated.
            if (ReceiveData.Bytes[2] != 0x0)
            {
                // for next report discard it !
                DataB2 = true;
                return;
            }

            switch (ReceiveData.Bytes[1])
            {
                // Stop code: a remembered shoulder code becomes 0x21, end-of-letter gives EOL_Off,
                // and record (0x5) gives Record_Off. Rewind and any other code fall through to the
                // stop click.
                case (byte)0x1:
                    switch (OldState)
                    {
                        // blind shoulder key is treated as EOL by engine
                        case (byte)0x41:
                        case (byte)0x81:
                            // Rewriting OldState makes the check below skip the stop click, and
                            // message stays None. OldState is overwritten with byte 1 at the end
                            // anyway, so this only steers that check.
                            OldState = (byte)DPM9620EOLPressed1;
                            break;
                        case (byte)0x21:
                        case (byte)0x22:
                            message = DNDeviceMessageID.EOL_Off;
                            break;
                        case (byte)0x10:
                            message = DNDeviceMessageID.Rew_Off;

                            // Rew_Off is sent at once; the stop click follows, so a rewind release
                            // yields Rew_Off, Stop_On and Stop_Off.
                            SendMessageToCaller(message);
                            break;
                        case (byte)0x5:
                            message = DNDeviceMessageID.Record_Off;
                            break;
                    };

                    // The stop click is skipped after end-of-letter codes (including rewritten
                    // shoulder codes) and after record 0x5.
                    if ((OldState == (byte)DPM9620EOLPressed1) || (OldState == (byte)DPM9620EOLPressed2) || (OldState == (byte)0x5))
                        break;

                    message = DNDeviceMessageID.Stop_On;
                    SendMessageToCaller(message);

                    message = DNDeviceMessageID.Stop_Off;
                    break;

                // Record is reported for either 0x5 or 0x6; the following stop or play code sends
                // Record_Off.
                case (byte)0x5:
                case (byte)0x6:
                    message = DNDeviceMessageID.Record_On;
                    break;
                // Play code: 0x42 or 0x82 becomes 0x21, end-of-letter gives EOL_Off, and record
                // 0x6 gives Record_Off. Fast-forward sends FF_Off here and then still gets the
                // listen click.
                case (byte)0x2:
                    switch (OldState)
                    {
                        case (byte)0x42:
                        case (byte)0x82:
                            OldState = (byte)DPM9620EOLPressed1;
                            break;
                        case (byte)0x21:
                        case (byte)0x22:
                            message = DNDeviceMessageID.EOL_Off;
                            break;
                        case (byte)0x8:
                            message = DNDeviceMessageID.FF_Off;

                            SendMessageToCaller(message);
                            break;
                        case (byte)0x6:
                            message = DNDeviceMessageID.Record_Off;
                            break;
                    }

                    if ((OldState == (byte)DPM9620EOLPressed1) || (OldState == (byte)DPM9620EOLPressed2) || (OldState == (byte)0x6))
                        break;

                    message = DNDeviceMessageID.Listen_On;
                    SendMessageToCaller(message);
                    message = DNDeviceMessageID.Listen_Off;
                    break;

                case (byte)0x10:
                    message = DNDeviceMessageID.Rew_On;
                    break;
                case (byte)0x8:
                    message = DNDeviceMessageID.FF_On;
                    break;
                // These codes produce no message of their own but are still stored in OldState.
                // For example, 0x3 followed by 0x1 gives a stop click.
                case (byte)0x3:
                case (byte)0x4:
                case (byte)0x7:
                    break;
                case (byte)0x21:
                case (byte)0x22:
                    message = DNDeviceMessageID.EOL_On;
                    break;
            };

            // Shoulder codes 0x41 and 0x81, which have no case, are stored here with message None.
            // The next stop code then reads them.
            OldState = ReceiveData.Bytes[1];
            SendMessageToCaller(message);
        }
        #endregion
    }
}
