/*
 * Drives the two LEDs of a HID dictation device and turns its input reports into button messages.
 * SetLEDState maps a status to a colour and mode. SetLEDStateEx maps those to hardware LED and
 * mode codes. SetLEDs packs the two LEDs' two-bit modes into byte 1 of a 64-byte output report and
 * sends it. HandleData reads input reports whose byte 0 is 0x80, follows the insert key in byte 2,
 * and compares the button code in byte 1 with OldState to choose On or Off messages.
 */
using ValreRia.Core;

namespace ValreRia.Core.Device
{
    // The D9600 is in DPM 95x0 mode
    internal class DPM9500_9600 : HidRecorderDeviceBase
    {
        #region Private Fields
        /// <summary>
        /// Last insert key state seen in byte 2 of a report; HandleData flips it on each press or
        /// release edge, so InsOvwr_On and InsOvwr_Off alternate.
        /// </summary>
        private bool InsertPressed;

        /// <summary>
        /// Button codes as they appear in byte 1 (insert in byte 2); HandleData compares against
        /// the same values written as literals. Each combined value, such as 0x81 or 0x9, counts as
        /// one code.
        /// </summary>
        private const int DPM9600InsertPressed = 0x1;
        private const int DPM9600StopPressed = 0x1;
        private const int DPM9600RecordPressed = 0x4;
        private const int DPM9600PlayPressed = 0x2;
        private const int DPM9600FastRewindPressed = 0x10;
        private const int DPM9600FastForwardPressed1 = 0x9;
        private const int DPM9600FastForwardPressed2 = 0xa;
        private const int DPM9600FastForwardPressed3 = 0xc;
        private const int DPM9600EOLPressed1 = 0x81;
        private const int DPM9600EOLPressed2 = 0x82;
        private const int DPM9600EOLPressed3 = 0x84;
        private const int DPM9600EOLPressed4 = 0x21;
        private const int DPM9600EOLPressed5 = 0x22;
        private const int DPM9600EOLPressed6 = 0x24;
        /// <summary>
        /// LED selectors for SetLEDs: red's mode sits in bits 0-1 of the LED byte, green's in bits
        /// 2-3.
        /// </summary>
        private const int DPM9600LEDRed = 0;
        private const int DPM9600LEDGreen = 1;

        /// <summary>
        /// Two-bit hardware mode codes; 3 is off, so a byte of 0x0F puts both LEDs off.
        /// </summary>
        private const int DPM9600LEDON = 0;
        private const int DPM9600LEDOFF = 3;
        private const int DPM9600LEDSLOW = 1;
        private const int DPM9600LEDFAST = 2;
        #endregion

        #region Public Properties

        protected override string DeviceThreadName => "DPM9500_9600-DeviceThread";

        #endregion

        #region Constructor
        public DPM9500_9600(EnumDevices givenDevice) : base(givenDevice, false)
        {
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Both LEDs are cleared first, so a status lights only the LEDs it names. A status not
        /// listed keeps the defaults red and off, so both LEDs stay dark.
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
            // Defaults are red and off; a mode the switch does not list stays off.
            byte hwMode = (byte)DPM9600LEDOFF;
            byte hwLed = (byte)DPM9600LEDRed;

            switch (Mode)
            {
                case EnumLEDMode.LEDblinkFast:
                    hwMode = (byte)DPM9600LEDFAST;
                    break;
                case EnumLEDMode.LEDblinkSlow:
                    hwMode = (byte)DPM9600LEDSLOW;
                    break;
                case EnumLEDMode.LEDOn:
                    hwMode = (byte)DPM9600LEDON;
                    break;
                case EnumLEDMode.LEDOff:
                    hwMode = (byte)DPM9600LEDOFF;
                    break;
            }

            // Orange and all-colours both set green and then red to the same mode; the red half is
            // sent by the final SetLEDs call. A colour not tested here keeps the red default.
            if (Color == EnumLEDColor.LEDOrange)
            {
                hwLed = (byte)DPM9600LEDGreen;
                // stop and record led seamlessly in orange
                SetLEDs(hwLed, hwMode);
                hwLed = (byte)DPM9600LEDRed;
            }
            else if (Color == EnumLEDColor.LEDAllColors)
            {
                hwLed = (byte)DPM9600LEDGreen;
                // stop and record led seamlessly in orange
                SetLEDs(hwLed, hwMode);
                hwLed = (byte)DPM9600LEDRed;
            }
            else if (Color == EnumLEDColor.LEDRed)
            {
                hwLed = (byte)DPM9600LEDRed;
            }
            else if (Color == EnumLEDColor.LEDGreen)
            {
                hwLed = (byte)DPM9600LEDGreen;
            }
            else if (Color == EnumLEDColor.LEDBlue)
            {
                // no blue LED available
                return;
            }

            SetLEDs(hwLed, hwMode);
        }

        /// <summary>
        /// Red off and then green off leave 0x0F (3 in each two-bit field) in SendingData.Bytes[1],
        /// which the next SetLEDs call merges with.
        /// </summary>
        public override void CleanupAllLED()
        {
            SetLEDs((byte)DPM9600LEDRed, (byte)DPM9600LEDOFF);
            SetLEDs((byte)DPM9600LEDGreen, (byte)DPM9600LEDOFF);
        }

        /// <summary>
        /// Sends a full report that changes one LED's mode and keeps the other's. It depends on
        /// SendingData.Bytes[1] still holding the last byte sent. Red keeps bits 2-3 (mask 0xC,
        /// taken from a button constant) and ORs the mode into bits 0-1. Green shifts the mode into
        /// bits 2-3 and keeps bits 0-1. Example: after CleanupAllLED the byte is 0x0F; red on gives
        /// 0x0C, then green fast gives 0x08.
        /// </summary>
        protected void SetLEDs(byte LED, byte Mode)
        {
            // An LED value other than red or green leaves this at 0, the on code in both fields.
            byte modeAndLed = 0;

            switch (LED)
            {
                case (byte)DPM9600LEDRed:
                    SendingData.Bytes[1] &= (byte)DPM9600FastForwardPressed3;
                    modeAndLed = (byte)(SendingData.Bytes[1] | Mode);
                    break;

                case (byte)DPM9600LEDGreen:
                    Mode <<= 2;
                    SendingData.Bytes[1] &= 0x3;
                    modeAndLed = (byte)(SendingData.Bytes[1] | Mode);
                    break;
            }

            // The merge above has to read Bytes[1] before this loop clears the buffer.
            for (int i = 0; i < 64; i++)
                SendingData.Bytes[i] = 0;

            SendingData.ReportID = 0;
            // Byte 0 carries the command code 0x03 and byte 1 the combined LED modes.
            SendingData.Bytes[0] = 0x03;
            SendingData.Bytes[1] = modeAndLed;

            SendCommandToDevice();
        }

        protected override bool Matches(THidDevice hidDevice)
        {
            return HidDeviceBase.MatchesP_DPM95x0_96x0(hidDevice);
        }

        /// <summary>
        /// Puts both LEDs in a known off state, which also seeds Bytes[1] with 0x0F for later
        /// merges.
        /// </summary>
        protected override void InitDevice()
        {
            CleanupAllLED();
        }

        /// <summary>
        /// Turns one input report into zero or more caller messages. A new button code is reported
        /// as On. A change to a plain stop, play or record code reports the Off of whatever
        /// OldState held, or a click of that button. Messages sent inside the switch go out before
        /// the final one.
        /// </summary>
        protected override void HandleData()
        {
            DNDeviceMessageID message = DNDeviceMessageID.None;

            // we only are interested in Reply Indicator 0x80

            if (ReceiveData.Bytes[0] != 0x80)
                return;

            // True exactly when byte 2's insert state (0x1) differs from InsertPressed, that is,
            // on a press or release edge.
            if ((ReceiveData.Bytes[2] == 0x1 && !InsertPressed) || (ReceiveData.Bytes[2] != 0x1 && InsertPressed))
            {
                InsertPressed = !InsertPressed;

                SendMessageToCaller(InsertPressed ? DNDeviceMessageID.InsOvwr_On : DNDeviceMessageID.InsOvwr_Off);

                // After an insert edge, button handling stops if byte 1 is unchanged, or if
                // OldState is 0 and byte 1 is a plain stop, play or record code. OldState is then
                // left as it was. This method never stores 0 itself, because zero codes return
                // before the store.
                if ((ReceiveData.Bytes[1] == OldState)
                    || ((OldState == 0) && ((ReceiveData.Bytes[1] == 0x1) || (ReceiveData.Bytes[1] == 0x4) || (ReceiveData.Bytes[1] == 0x2))))
                    return;
            }

            // A zero button byte returns before OldState is updated, so the next code is compared
            // with the last non-zero one.
            if (ReceiveData.Bytes[1] == 0x0)
                return;

            switch (ReceiveData.Bytes[1])
            {
                // Stop code: after an end-of-letter or fast-forward code it only closes that
                // button (EOL_Off or FF_Off). Otherwise it reports a stop click, Stop_On followed
                // by Stop_Off. Example: OldState 0x9, then byte 1 0x1, gives FF_Off.
                case (byte)0x1:
                    switch (OldState)
                    {
                        case 0x81:
                        case 0x82:
                        case 0x84:
                        case 0x21:
                        case 0x22:
                        case 0x24:
                            message = DNDeviceMessageID.EOL_Off;
                            break;
                        case 0x9:
                        case 0xa:
                        case 0xc:
                            message = DNDeviceMessageID.FF_Off;
                            break;
                        default:
                            SendMessageToCaller(DNDeviceMessageID.Stop_On);
                            message = DNDeviceMessageID.Stop_Off;
                            break;
                    };
                    break;

                case (byte)0x2:
                    switch (OldState)
                    {
                        case 0x81:
                        case 0x82:
                        case 0x84:
                        case 0x21:
                        case 0x22:
                        case 0x24:
                            message = DNDeviceMessageID.EOL_Off;
                            break;
                        case 0x9:
                        case 0xa:
                        case 0xc:
                            message = DNDeviceMessageID.FF_Off;
                            break;
                        case 0x10:
                            // Rew_Off is sent at once but message stays None, so play still adds
                            // Listen_On and Listen_Off after it.
                            SendMessageToCaller(DNDeviceMessageID.Rew_Off);
                            break;
                    }

                    // Only the release of end-of-letter or fast-forward skips the listen click.
                    if (message != DNDeviceMessageID.None)
                        break;

                    SendMessageToCaller(DNDeviceMessageID.Listen_On);
                    message = DNDeviceMessageID.Listen_Off;
                    break;

                // Record code mirrors stop: it closes end-of-letter or fast-forward, or else
                // reports Record_On and then Record_Off.
                case (byte)0x4:
                    switch (OldState)
                    {
                        case 0x81:
                        case 0x82:
                        case 0x84:
                        case 0x21:
                        case 0x22:
                        case 0x24:
                            message = DNDeviceMessageID.EOL_Off;
                            break;
                        case 0x9:
                        case 0xa:
                        case 0xc:
                            message = DNDeviceMessageID.FF_Off;
                            break;
                        default:
                            SendMessageToCaller(DNDeviceMessageID.Record_On);
                            message = DNDeviceMessageID.Record_Off;
                            break;
                    };
                    break;

                // Codes not listed leave message at None; OldState is still overwritten, and None
                // is passed to SendMessageToCaller.
                case (byte)0x10:
                    message = DNDeviceMessageID.Rew_On;
                    break;
                case (byte)0x9:
                case (byte)0xa:
                case (byte)0xc:
                    message = DNDeviceMessageID.FF_On;
                    break;
                case (byte)0x81:
                case (byte)0x82:
                case (byte)0x84:
                case (byte)0x21:
                case (byte)0x22:
                case (byte)0x24:
                    message = DNDeviceMessageID.EOL_On;
                    break;
            };

            // Stored after the switch, so the next report is compared against this one.
            OldState = ReceiveData.Bytes[1];

            SendMessageToCaller(message);
        }
        #endregion
    }
}
