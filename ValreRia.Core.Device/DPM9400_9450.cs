
/*
 * Turns LED requests into a packed byte sent to one HID recorder model, and turns its incoming
 * button reports into caller messages. SetLEDState clears both LEDs and picks a color and mode.
 * SetLEDStateEx maps a mode to a two-bit command and calls SetLEDs once per LED it addresses.
 * SetLEDs keeps both LEDs' commands packed in SendingData.Bytes[0] between calls, so each send
 * repeats the other LED's last command. HandleData compares each report's first byte with the
 * inherited OldState to emit On/Off messages when a button starts or ends.
 */
namespace ValreRia.Core.Device
{
    internal class DPM9400_9450 : HidRecorderDeviceBase
    {
        /// <summary>
        /// Button codes as they arrive in ReceiveData.Bytes[0]; HandleData switches on these same
        /// numbers as literals, and treats reports 1 and 16 as the ones that end a held button.
        /// </summary>
        private const int DPM9400InsertPressed = 20;

        private const int DPM9400StopPressed = 1;

        private const int DPM9400RecordPressed = 48;

        private const int DPM9400PlayPressed = 16;

        private const int DPM9400FastRewindPressed = 128;

        private const int DPM9400FastForwardPressed = 2;

        private const int DPM9400EOLPressed = 24;

        private const int DPM9400DLSPressed = 80;

        /// <summary>
        /// LED indexes (0 or 1) and the two-bit LED commands; SetLEDStateEx produces these same
        /// command values 0 to 3.
        /// </summary>
        private const int DPM9400LEDRed = 0;

        private const int DPM9400LEDGreen = 1;

        private const int DPM9400LEDON = 0;

        private const int DPM9400LEDSLOW = 1;

        private const int DPM9400LEDFAST = 2;

        private const int DPM9400LEDOFF = 3;

        protected override string DeviceThreadName => "DPM9400_9450-DeviceThread";

        /// <summary>
        /// Passes false as the base class's tracing flag.
        /// </summary>
        public DPM9400_9450(EnumDevices givenDevice)
            : base(givenDevice, false)
        {
        }

        /// <summary>
        /// Both LEDs are switched off first, so only what is chosen here stays lit. Record statuses
        /// pick red, Insert statuses pick orange, and statuses not listed fall back to red and off.
        /// </summary>
        public override void SetLEDState(EnumLEDStatus LEDStatus, OperationMode mode = OperationMode.Neutral)
        {
            EnumLEDMode LEDMode = EnumLEDMode.LEDOff;
            EnumLEDColor LEDCol = EnumLEDColor.LEDRed;
            CleanupAllLED();
            switch (LEDStatus)
            {
                case EnumLEDStatus.LEDRecordON:
                    LEDMode = EnumLEDMode.LEDOn;
                    LEDCol = EnumLEDColor.LEDRed;
                    break;
                case EnumLEDStatus.LEDRecordOFF:
                    LEDMode = EnumLEDMode.LEDOff;
                    LEDCol = EnumLEDColor.LEDRed;
                    break;
                case EnumLEDStatus.LEDRecordBLINK:
                    LEDMode = EnumLEDMode.LEDblinkFast;
                    LEDCol = EnumLEDColor.LEDRed;
                    break;
                case EnumLEDStatus.LEDInsertON:
                    LEDMode = EnumLEDMode.LEDOn;
                    LEDCol = EnumLEDColor.LEDOrange;
                    break;
                case EnumLEDStatus.LEDInsertOFF:
                    LEDMode = EnumLEDMode.LEDOff;
                    LEDCol = EnumLEDColor.LEDOrange;
                    break;
                case EnumLEDStatus.LEDInsertBLINK:
                    LEDMode = EnumLEDMode.LEDblinkFast;
                    LEDCol = EnumLEDColor.LEDOrange;
                    break;
            }
            SetLEDStateEx(LEDCol, LEDMode);
        }

        public override void SetLEDStateEx(byte LEDNr, EnumLEDColor Color, EnumLEDMode Mode, OperationMode mode = OperationMode.Neutral)
        {
            byte LEDALCMD = 3;
            byte LEDNum = 0;
            // Any mode not listed falls back to command 3, the same as off.
            switch (Mode)
            {
                case EnumLEDMode.LEDblinkFast:
                    LEDALCMD = 2;
                    break;
                case EnumLEDMode.LEDblinkSlow:
                    LEDALCMD = 1;
                    break;
                case EnumLEDMode.LEDOn:
                    LEDALCMD = 0;
                    break;
                case EnumLEDMode.LEDOff:
                    LEDALCMD = 3;
                    break;
                default:
                    LEDALCMD = 3;
                    break;
            }

            // Orange and all-colors set LED 1 here and then reach the final SetLEDs with LEDNum 0,
            // so both LEDs get the same command.
            if (Color == EnumLEDColor.LEDOrange)
            {
                LEDNum = 1;
                SetLEDs(LEDNum, LEDALCMD);
                LEDNum = 0;
            }

            if (Color == EnumLEDColor.LEDAllColors)
            {
                LEDNum = 1;
                SetLEDs(LEDNum, LEDALCMD);
                LEDNum = 0;
            }

            // Red and any color not tested here address LED 0, green addresses LED 1, and blue
            // returns without sending anything.
            if (Color == EnumLEDColor.LEDRed)
            {
                LEDNum = 0;
            }
            else if (Color == EnumLEDColor.LEDGreen)
            {
                LEDNum = 1;
            }
            else if (Color == EnumLEDColor.LEDBlue)
            {
                return;
            }
            SetLEDs(LEDNum, LEDALCMD);
        }

        public override void CleanupAllLED()
        {
            SetLEDs(0, 3);
            SetLEDs(1, 3);
        }

        /// <summary>
        /// LED 0 owns bits 0-1 and LED 1 owns bits 2-3 of the packed byte. Example: after
        /// CleanupAllLED the byte is 0x0F; SetLEDs(0, 0) keeps 0x0F &amp; 0xC = 0x0C and ORs in 0,
        /// so LED 0 turns on while LED 1 stays at command 3.
        /// </summary>
        protected void SetLEDs(byte LED, byte Mode)
        {
            byte LEDByte = 0;
            switch (LED)
            {
                case 0:
                    base.SendingData.Bytes[0] = (byte)(base.SendingData.Bytes[0] & 0xC);
                    LEDByte = (byte)(base.SendingData.Bytes[0] | Mode);
                    break;
                case 1:
                    Mode <<= 2;
                    base.SendingData.Bytes[0] = (byte)(base.SendingData.Bytes[0] & 3u);
                    LEDByte = (byte)(base.SendingData.Bytes[0] | (uint)Mode);
                    break;
            }
            // The 64-byte report is zeroed before the packed byte is written back, so Bytes[0] is
            // the only LED state that survives to the next call.
            for (int i = 0; i < 64; i++)
            {
                base.SendingData.Bytes[i] = 0;
            }
            base.SendingData.ReportID = 0;
            base.SendingData.Bytes[0] = LEDByte;
            SendCommandToDevice();
        }

        protected override bool Matches(THidDevice hidDevice)
        {
            return HidDeviceBase.MatchesP_DPM9400_9450(hidDevice);
        }

        protected override void InitDevice()
        {
            CleanupAllLED();
        }

        protected override void HandleData()
        {
            DNDeviceMessageID MessageID = DNDeviceMessageID.None;
            // A zero first byte carries no button state and leaves OldState untouched.
            if (base.ReceiveData.Bytes[0] == 0)
            {
                return;
            }
            // Codes 5, 9, 33 and 65 are raised by 15 to 20, 24, 48 and 80, so each shares the
            // handling of the matching code; for example 33 becomes 48 and reports Record.
            switch (base.ReceiveData.Bytes[0])
            {
                case 5:
                case 9:
                case 33:
                case 65:
                    base.ReceiveData.Bytes[0] += 15;
                    break;
            }
            // A report repeating the stored state is dropped, so a held button yields a single On
            // message.
            if (base.ReceiveData.Bytes[0] == OldState)
            {
                return;
            }
            switch (base.ReceiveData.Bytes[0])
            {
                // Report 1 closes a known button with its Off message. From state 80 it returns
                // without updating OldState, so nothing is sent and OldState stays 80. From any
                // other state Stop_On is sent at once and Stop_Off at the end.
                case 1:
                    switch (OldState)
                    {
                        case 20:
                            MessageID = DNDeviceMessageID.InsOvwr_Off;
                            break;
                        case 48:
                            MessageID = DNDeviceMessageID.Record_Off;
                            break;
                        case 128:
                            MessageID = DNDeviceMessageID.Rew_Off;
                            break;
                        case 2:
                            MessageID = DNDeviceMessageID.FF_Off;
                            break;
                        case 24:
                            MessageID = DNDeviceMessageID.EOL_Off;
                            break;
                        case 80:
                            return;
                        default:
                            if (OldState != 24)
                            {
                                MessageID = DNDeviceMessageID.Stop_On;
                                SendMessageToCaller(MessageID);
                                MessageID = DNDeviceMessageID.Stop_Off;
                            }
                            break;
                    }
                    break;
                // Report 16 first sends the previous button's Off message, or None if OldState was
                // not one of the listed codes; unless that state was 24, it then sends Listen_On
                // at once and Listen_Off at the end.
                case 16:
                    switch (OldState)
                    {
                        case 20:
                            MessageID = DNDeviceMessageID.InsOvwr_Off;
                            break;
                        case 48:
                            MessageID = DNDeviceMessageID.Record_Off;
                            break;
                        case 128:
                            MessageID = DNDeviceMessageID.Rew_Off;
                            break;
                        case 2:
                            MessageID = DNDeviceMessageID.FF_Off;
                            break;
                        case 24:
                            MessageID = DNDeviceMessageID.EOL_Off;
                            break;
                        case 80:
                            return;
                    }
                    SendMessageToCaller(MessageID);
                    if (OldState != 24)
                    {
                        MessageID = DNDeviceMessageID.Listen_On;
                        SendMessageToCaller(MessageID);
                        MessageID = DNDeviceMessageID.Listen_Off;
                    }
                    break;
                // Pressed codes only announce their On message; the Off comes when a later 1 or 16
                // report finds the code in OldState. Unlisted codes, 80 included, send None.
                case 20:
                    MessageID = DNDeviceMessageID.InsOvwr_On;
                    break;
                case 48:
                    MessageID = DNDeviceMessageID.Record_On;
                    break;
                case 128:
                    MessageID = DNDeviceMessageID.Rew_On;
                    break;
                case 2:
                    MessageID = DNDeviceMessageID.FF_On;
                    break;
                case 24:
                    MessageID = DNDeviceMessageID.EOL_On;
                    break;
            }
            // The new state is stored so the next report's transition is judged against it, and
            // the final message is sent even when it is None.
            OldState = base.ReceiveData.Bytes[0];
            SendMessageToCaller(MessageID);
        }
    }
}
