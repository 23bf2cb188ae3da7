/*
 * Translates this USB dictation microphone's HID reports into button press and release messages,
 * and turns LED requests into one-byte output reports. HandleData reads the first byte of each
 * input report. A recognised nonzero key code becomes an _On message, and a zero byte is resolved
 * into the matching _Off message using OldState, the byte stored from the previous report. LED
 * requests end in SetLED, which sends the chosen code in a fresh 64-byte report, and device
 * matching is delegated to HidDeviceBase.
 */
namespace ValreRia.Core.Device
{
    /// <summary>
    /// Class to handle SpeechMike Premium USB Version.<br/>
    /// This class is specialized to handle this type of remote device.<br/>
    /// </summary>
    internal class SpM6274_6284 : HidRecorderDeviceBase
    {
        //keys
        const int spmEOL = 0x08;
        /// <summary>
        /// Each key code is a single bit, but HandleData compares the whole byte, so a report with
        /// two keys held (for example 0x22 for Record plus FF) matches no case and yields None.
        /// </summary>
        const int spmRecord = 0x20;
        const int spmInsOvwr = 0x04;
        const int spmRew = 0x80;
        const int spmFF = 0x02;
        const int spmListen = 0x10;
        const int spmKeyRelease = 0x00;

        //LEDs
        const byte LED1_OFF = 0x7F;
        const byte LED1_ON = 0x73;
        const byte LED1_BLINKING = 0x77;

        /// <summary>
        /// LED2_OFF has the same value as LED1_OFF, so switching off either LED sends the identical
        /// byte.
        /// </summary>
        const byte LED2_OFF = 0x7F;
        const byte LED2_ON = 0x4F;
        const byte LED2_BLINKING = 0x5F;

        protected override string DeviceThreadName
        {
            get { return "SpM6274-DeviceThread"; }
        }

        /// <summary>
        /// Constructor
        /// </summary> 
        public SpM6274_6284(EnumDevices givenDevice) : base(givenDevice, false) { }

        /// <summary>
        /// Reduces each status to an LED number and mode, then calls the two-argument SetLEDStateEx
        /// overload. Unlisted statuses fall to default and pass LED number 0 with LEDOff.
        /// </summary>
        public override void SetLEDState(EnumLEDStatus LEDStatus, OperationMode mode = OperationMode.Neutral)
        {
            EnumLEDMode pMode = EnumLEDMode.LEDOff;
            byte LEDNr = 0x00;
            switch (LEDStatus)
            {
                case EnumLEDStatus.LEDRecordON:
                    {
                        LEDNr = 0x01;
                        pMode = EnumLEDMode.LEDOn;
                    }
                    break;
                case EnumLEDStatus.LEDRecordOFF:
                    {
                        LEDNr = 0x01;
                        pMode = EnumLEDMode.LEDOff;
                    }
                    break;
                case EnumLEDStatus.LEDRecordBLINK:
                    {
                        LEDNr = 0x01;
                        pMode = EnumLEDMode.LEDblinkFast;
                    }
                    break;
                case EnumLEDStatus.LEDInsertON:
                    {
                        LEDNr = 0x02;
                        pMode = EnumLEDMode.LEDOn;
                    }
                    break;
                case EnumLEDStatus.LEDInsertOFF:
                    {
                        LEDNr = 0x02;
                        pMode = EnumLEDMode.LEDOff;
                    }
                    break;
                case EnumLEDStatus.LEDInsertBLINK:
                    {
                        LEDNr = 0x02;
                        pMode = EnumLEDMode.LEDblinkFast;
                    }
                    break;
                default:
                    break;
            }
            SetLEDStateEx(LEDNr, pMode);
        }

        /// <summary>
        /// Color is not used here. LED number 0 and any number other than 1 or 2 send LED1_OFF. A
        /// Mode value outside the inner cases sends nothing at all.
        /// </summary>
        public override void SetLEDStateEx(byte LEDNr, EnumLEDColor Color, EnumLEDMode Mode, OperationMode mode = OperationMode.Neutral)
        {
            switch (LEDNr)
            {
                case 0x00:
                    {
                        SetLED(LED1_OFF);
                    }
                    break;
                case 0x01:
                    {
                        switch (Mode)
                        {
                            case EnumLEDMode.LEDOff:
                                {
                                    SetLED(LED1_OFF);
                                }
                                break;
                            case EnumLEDMode.LEDOn:
                                {
                                    SetLED(LED1_ON);
                                }
                                break;
                            // Slow and fast blinking share one code, so the device cannot show the
                            // difference.
                            case EnumLEDMode.LEDblinkSlow:
                            case EnumLEDMode.LEDblinkFast:
                                {
                                    SetLED(LED1_BLINKING);
                                }
                                break;
                        }
                    }
                    break;
                case 0x02:
                    {
                        switch (Mode)
                        {
                            case EnumLEDMode.LEDOff:
                                {
                                    SetLED(LED2_OFF);
                                }
                                break;
                            case EnumLEDMode.LEDOn:
                                {
                                    SetLED(LED2_ON);
                                }
                                break;
                            case EnumLEDMode.LEDblinkFast:
                            case EnumLEDMode.LEDblinkSlow:
                                {
                                    SetLED(LED2_BLINKING);
                                }
                                break;
                        }
                    }
                    break;
                default:
                    {
                        SetLED(LED1_OFF);
                    }
                    break;
            }
        }

        /// <summary>
        /// Sends only LED1_OFF, which equals LED2_OFF in value.
        /// </summary>
        public override void CleanupAllLED()
        {
            SetLED(LED1_OFF);
        }

        /// <summary>
        /// SendingData is shared between calls, so all 64 bytes are zeroed first; otherwise bytes
        /// from an earlier command would be sent again. The loop assumes Bytes holds at least 64
        /// entries.
        /// </summary>
        protected void SetLED(byte LED)
        {
            for (int idx = 0; idx < 64; idx++)
            {
                SendingData.Bytes[idx] = 0;
            }
            SendingData.ReportID = 0;
            SendingData.Bytes[0] = LED;
            SendCommandToDevice();
        }

        protected override bool Matches(THidDevice hidDevice)
        {
            return HidDeviceBase.MatchesP_SpeechMikeProUSB(hidDevice);
        }

        /// <summary>
        /// handles EventData, which should be handled as event. <br/>
        /// The button and LEDs are handled through an event handler. <br/>
        /// Depending on the button and LED  the corresponding action result(flags) <br/>
        /// will be updated. 
        /// </summary>
        protected override void HandleData()
        {
            // Stays None when the byte is unrecognised, or when a release has no known key in
            // OldState.
            DNDeviceMessageID msg = DNDeviceMessageID.None;
            // Only byte 0 is examined. An unrecognised value is still passed to the caller as None
            // and still stored in OldState.
            switch (ReceiveData.Bytes[0])
            {
                case spmRew:
                    msg = DNDeviceMessageID.Rew_On;
                    break;
                case spmFF:
                    msg = DNDeviceMessageID.FF_On;
                    break;
                case spmListen:
                    msg = DNDeviceMessageID.Listen_On;
                    break;
                case spmEOL:
                    msg = DNDeviceMessageID.EOL_On;
                    break;
                case spmRecord:
                    msg = DNDeviceMessageID.Record_On;
                    break;
                case spmInsOvwr:
                    msg = DNDeviceMessageID.InsOvwr_On;
                    break;
                // A release report carries 0 for every key, so the previous byte tells which key
                // went up. For example, 0x80 followed by 0x00 yields Rew_On and then Rew_Off. A
                // zero after a zero, or after an unrecognised byte, stays None.
                case spmKeyRelease:
                    if (OldState == spmRew) { msg = DNDeviceMessageID.Rew_Off; }
                    if (OldState == spmFF) { msg = DNDeviceMessageID.FF_Off; }
                    if (OldState == spmListen) { msg = DNDeviceMessageID.Listen_Off; }
                    if (OldState == spmEOL) { msg = DNDeviceMessageID.EOL_Off; }
                    if (OldState == spmRecord) { msg = DNDeviceMessageID.Record_Off; }
                    if (OldState == spmInsOvwr) { msg = DNDeviceMessageID.InsOvwr_Off; }
                    break;
            }
            // Must run after the switch so the release branch compares against the previous report
            // rather than the current one.
            OldState = ReceiveData.Bytes[0];
            // In DLL call delegate:
            SendMessageToCaller(msg);
        }
    }
}
