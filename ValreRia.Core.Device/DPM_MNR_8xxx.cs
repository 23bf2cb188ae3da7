
/*
 * Decodes button reports and drives two LEDs for two HID recorder models that share the
 * MatchesP_DPM6x00_8x00 check. Both classes use one LED scheme: SetLEDState clears both LEDs and
 * picks a color and mode, SetLEDStateEx turns the mode into a two-bit command, and SetLEDs packs
 * both commands into SendingData.Bytes[1] behind a fixed first byte of 3. Each HandleData first
 * takes a 16-bit LFHNumber from reports starting with 130, then reads button codes from Bytes[1]
 * of reports starting with 128. It compares each code with the inherited OldState to emit On/Off
 * messages, but the two classes use different code sets and transition rules.
 */
namespace ValreRia.Core.Device
{
    internal class DPM8000_8500 : HidRecorderDeviceBase, ILFHNumberedDevice
    {
        /// <summary>
        /// Button codes from ReceiveData.Bytes[1]; insert and stop share the value 1. Each fast
        /// forward code is 8 plus 1, 2 or 4, and each EOL code is 128 or 32 plus 1, 2 or 4;
        /// HandleData treats all variants of one button alike.
        /// </summary>
        private const int DPM8000InsertPressed = 1;

        private const int DPM8000StopPressed = 1;

        private const int DPM8000RecordPressed = 4;

        private const int DPM8000PlayPressed = 2;

        private const int DPM8000FastRewindPressed = 16;

        private const int DPM8000FastForwardPressed1 = 9;

        private const int DPM8000FastForwardPressed2 = 10;

        private const int DPM8000FastForwardPressed3 = 12;

        private const int DPM8000EOLPressed1 = 129;

        private const int DPM8000EOLPressed2 = 130;

        private const int DPM8000EOLPressed3 = 132;

        private const int DPM8000EOLPressed4 = 33;

        private const int DPM8000EOLPressed5 = 34;

        private const int DPM8000EOLPressed6 = 36;

        /// <summary>
        /// LED indexes and two-bit commands, the same values SetLEDStateEx emits.
        /// </summary>
        private const int DPM8000LEDRed = 0;

        private const int DPM8000LEDGreen = 1;

        private const int DPM8000LEDON = 0;

        private const int DPM8000LEDOFF = 3;

        private const int DPM8000LEDSLOW = 1;

        private const int DPM8000LEDFAST = 2;

        /// <summary>
        /// Set when a button report has a nonzero Bytes[2]; HandleData then drops that report and
        /// the next button report, clearing the flag on the second.
        /// </summary>
        private bool DataB2 = false;

        protected override string DeviceThreadName => "DPM8000/8500-DeviceThread";

        public DPM8000_8500(EnumDevices givenDevice)
            : base(givenDevice, enableTracing: false)
        {
        }

        /// <summary>
        /// Both LEDs are cleared first; Record statuses pick red, Insert statuses pick orange, and
        /// statuses not listed fall back to red and off.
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
            // so both LEDs get the command; red and untested colors use LED 0 alone, green LED 1
            // alone, and blue sends nothing.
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
        /// Bytes[1] holds LED 0's command in bits 0-1 and LED 1's in bits 2-3, and survives between
        /// calls because it is written back after the 64-byte clear. Example: with Bytes[1] at
        /// 0x0F, SetLEDs(1, 2) shifts 2 to 8, keeps 0x0F &amp; 3 = 3 and sends 0x0B, so LED 1
        /// blinks fast and LED 0 stays off.
        /// </summary>
        protected void SetLEDs(byte LED, byte Mode)
        {
            byte LEDByte = 0;
            switch (LED)
            {
                case 0:
                    base.SendingData.Bytes[1] = (byte)(base.SendingData.Bytes[1] & 0xC);
                    LEDByte = (byte)(base.SendingData.Bytes[1] | (uint)Mode);
                    break;
                case 1:
                    Mode <<= 2;
                    base.SendingData.Bytes[1] = (byte)(base.SendingData.Bytes[1] & 3u);
                    LEDByte = (byte)(base.SendingData.Bytes[1] | (uint)Mode);
                    break;
            }
            for (int i = 0; i < 64; i++)
            {
                base.SendingData.Bytes[i] = 0;
            }
            // Every LED report goes out with report ID 0 and 3 in Bytes[0]; only Bytes[1] varies.
            base.SendingData.ReportID = 0;
            base.SendingData.Bytes[0] = 3;
            base.SendingData.Bytes[1] = LEDByte;
            SendCommandToDevice();
        }

        protected override bool Matches(THidDevice hidDevice)
        {
            return HidDeviceBase.MatchesP_DPM6x00_8x00(hidDevice);
        }

        protected override void InitDevice()
        {
            // Starting with both LEDs off also leaves 0x0F in Bytes[1] for later single-LED
            // updates.
            CleanupAllLED();
        }

        protected override void HandleData()
        {
            DNDeviceMessageID MessageID = DNDeviceMessageID.None;
            // Reports starting with 130 carry LFHNumber as a little-endian 16-bit value: Bytes[1]
            // 0x34 and Bytes[2] 0x12 give 0x1234, that is 4660. A zero result keeps the previous
            // number, and any exception here is swallowed.
            try
            {
                int LFHNumbertmp = 0;
                if (base.ReceiveData.Bytes[0] == 130)
                {
                    LFHNumbertmp = base.ReceiveData.Bytes[2] * 256 + base.ReceiveData.Bytes[1];
                    if (LFHNumbertmp != 0)
                    {
                        LFHNumber = LFHNumbertmp;
                    }
                }
            }
            catch
            {
            }
            // Only reports starting with 128 are button reports; other reports and a zero code
            // return without touching OldState or DataB2.
            if (base.ReceiveData.Bytes[0] != 128)
            {
                return;
            }
            if (base.ReceiveData.Bytes[1] == 0)
            {
                return;
            }
            // A report with nonzero Bytes[2] is dropped and arms DataB2, which then drops the
            // following button report as well, whatever it holds. Neither dropped report updates
            // OldState.
            if (DataB2)
            {
                DataB2 = false;
                return;
            }
            if (base.ReceiveData.Bytes[2] != 0)
            {
                DataB2 = true;
                return;
            }
            // Unlike DPM9400_9450 there is no repeat filter on OldState, so every accepted report
            // is processed even when it repeats the previous code.
            switch (base.ReceiveData.Bytes[1])
            {
                // Code 1 after any EOL code sends EOL_Off, and after a fast forward code FF_Off.
                // After anything else, rewind and a repeated 1 included, it sends Stop_On at once
                // and Stop_Off at the end.
                case 1:
                    switch (OldState)
                    {
                        case 129:
                        case 130:
                        case 132:
                        case 33:
                        case 34:
                        case 36:
                            MessageID = DNDeviceMessageID.EOL_Off;
                            break;
                        case 9:
                        case 10:
                        case 12:
                            MessageID = DNDeviceMessageID.FF_Off;
                            break;
                        default:
                            if (OldState != 129 && OldState != 130 && OldState != 132 && OldState != 33 && OldState != 34 && OldState != 36)
                            {
                                MessageID = DNDeviceMessageID.Stop_On;
                                SendMessageToCaller(MessageID);
                                MessageID = DNDeviceMessageID.Stop_Off;
                            }
                            break;
                    }
                    break;
                // Code 2 after EOL or fast forward sends only that Off message at the end. After
                // any other state it sends Rew_Off (after 16) or None, then Listen_On at once, and
                // Listen_Off at the end.
                case 2:
                    switch (OldState)
                    {
                        case 129:
                        case 130:
                        case 132:
                        case 33:
                        case 34:
                        case 36:
                            MessageID = DNDeviceMessageID.EOL_Off;
                            break;
                        case 16:
                            MessageID = DNDeviceMessageID.Rew_Off;
                            break;
                        case 9:
                        case 10:
                        case 12:
                            MessageID = DNDeviceMessageID.FF_Off;
                            break;
                    }
                    if (OldState != 129 && OldState != 130 && OldState != 132 && OldState != 33 && OldState != 34 && OldState != 36 && OldState != 9 && OldState != 10 && OldState != 12)
                    {
                        SendMessageToCaller(MessageID);
                        MessageID = DNDeviceMessageID.Listen_On;
                        SendMessageToCaller(MessageID);
                        MessageID = DNDeviceMessageID.Listen_Off;
                    }
                    break;
                // Code 4 follows the same shape as code 1: EOL_Off or FF_Off after those buttons,
                // otherwise Record_On at once and Record_Off at the end, so each record report
                // yields a full On/Off pair.
                case 4:
                    switch (OldState)
                    {
                        case 129:
                        case 130:
                        case 132:
                        case 33:
                        case 34:
                        case 36:
                            MessageID = DNDeviceMessageID.EOL_Off;
                            break;
                        case 9:
                        case 10:
                        case 12:
                            MessageID = DNDeviceMessageID.FF_Off;
                            break;
                        default:
                            if (OldState != 129 && OldState != 130 && OldState != 132 && OldState != 33 && OldState != 34 && OldState != 36)
                            {
                                MessageID = DNDeviceMessageID.Record_On;
                                SendMessageToCaller(MessageID);
                                MessageID = DNDeviceMessageID.Record_Off;
                            }
                            break;
                    }
                    break;
                // Pressed codes send only their On message. FF and EOL get their Off from a later
                // 1, 2 or 4, but Rew_Off comes only from a following 2. Unlisted codes send None.
                case 16:
                    MessageID = DNDeviceMessageID.Rew_On;
                    break;
                case 9:
                case 10:
                case 12:
                    MessageID = DNDeviceMessageID.FF_On;
                    break;
                case 129:
                case 130:
                case 132:
                case 33:
                case 34:
                case 36:
                    MessageID = DNDeviceMessageID.EOL_On;
                    break;
            }
            // The code is stored for the next transition and the final message is sent, even when
            // it is None.
            OldState = base.ReceiveData.Bytes[1];
            SendMessageToCaller(MessageID);
        }
    }
    /// <summary>
    /// Serves a second model through the same match check; it has no DataB2 skipping and uses its
    /// own code set, with two codes each for record and EOL.
    /// </summary>
    internal class DPM8200_8300 : HidRecorderDeviceBase, ILFHNumberedDevice
    {
        /// <summary>
        /// Button codes from ReceiveData.Bytes[1]; HandleData treats both record codes alike and
        /// both EOL codes alike.
        /// </summary>
        private const int DPM8200KeyReleased = 1;

        private const int DPM8200PlayPressed = 2;

        private const int DPM8200FastRewindPressed = 16;

        private const int DPM8200FastForwardPressed = 8;

        private const int DPM8200RecordPressed1 = 5;

        private const int DPM8200RecordPressed2 = 6;

        private const int DPM8200EOLPressed1 = 33;

        private const int DPM8200EOLPressed2 = 34;

        private const int DPM8200LEDRed = 0;

        private const int DPM8200LEDGreen = 1;

        private const int DPM8200LEDON = 0;

        private const int DPM8200LEDOFF = 3;

        private const int DPM8200LEDSLOW = 1;

        private const int DPM8200LEDFAST = 2;

        protected override string DeviceThreadName => "DPM8200_8300-DeviceThread";

        public DPM8200_8300(EnumDevices givenDevice)
            : base(givenDevice, enableTracing: false)
        {
        }

        /// <summary>
        /// Both LEDs are cleared first; Record statuses pick red, Insert statuses pick orange, and
        /// unlisted statuses fall back to red and off.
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

            // As in the other class, orange and all-colors end up commanding both LEDs, green only
            // LED 1, blue nothing, and every other color LED 0.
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

        protected void SetLEDs(byte LED, byte Mode)
        {
            // The masks keep the other LED's bits: 12 (0xC) preserves LED 1 while LED 0 is
            // written, 3 preserves LED 0 while LED 1 is written. Example: Bytes[1] 0x0F and
            // SetLEDs(0, 1) give 0x0C | 1 = 0x0D, so LED 0 blinks slowly.
            const int DPM8200LEDMask1 = 12;
            const int DPM8200LEDMask2 = 3;
            byte LEDByte = 0;
            switch (LED)
            {
                case 0:
                    base.SendingData.Bytes[1] = (byte)(base.SendingData.Bytes[1] & (uint)DPM8200LEDMask1);
                    LEDByte = (byte)(base.SendingData.Bytes[1] | (uint)Mode);
                    break;
                case 1:
                    Mode <<= 2;
                    base.SendingData.Bytes[1] = (byte)(base.SendingData.Bytes[1] & (uint)DPM8200LEDMask2);
                    LEDByte = (byte)(base.SendingData.Bytes[1] | (uint)Mode);
                    break;
            }
            // The clear runs after the packed byte is computed and before it is written back, so
            // Bytes[1] is the only LED state carried to the next call.
            for (int i = 0; i < 64; i++)
            {
                base.SendingData.Bytes[i] = 0;
            }
            base.SendingData.ReportID = 0;
            base.SendingData.Bytes[0] = 3;
            base.SendingData.Bytes[1] = LEDByte;
            SendCommandToDevice();
        }

        protected override bool Matches(THidDevice hidDevice)
        {
            return HidDeviceBase.MatchesP_DPM6x00_8x00(hidDevice);
        }

        protected override void InitDevice()
        {
            CleanupAllLED();
        }

        protected override void HandleData()
        {
            DNDeviceMessageID MessageID = DNDeviceMessageID.None;
            // LFHNumber is parsed as in DPM8000_8500: Bytes[2] * 256 + Bytes[1] from reports
            // starting with 130, a zero result is ignored, and exceptions are swallowed.
            try
            {
                int LFHNumbertmp = 0;
                if (base.ReceiveData.Bytes[0] == 130)
                {
                    LFHNumbertmp = base.ReceiveData.Bytes[2] * 256 + base.ReceiveData.Bytes[1];
                    if (LFHNumbertmp != 0)
                    {
                        LFHNumber = LFHNumbertmp;
                    }
                }
            }
            catch
            {
            }
            // Button reports start with 128; other reports and zero codes leave OldState as it
            // was, and with no repeat filter a repeated code is handled again.
            if (base.ReceiveData.Bytes[0] != 128)
            {
                return;
            }
            if (base.ReceiveData.Bytes[1] == 0)
            {
                return;
            }

            // Pressed codes send only their On message; the matching Off comes from a later 2 or 1
            // report.
            switch (base.ReceiveData.Bytes[1])
            {
                case 8:
                    MessageID = DNDeviceMessageID.FF_On;
                    break;
                case 16:
                    MessageID = DNDeviceMessageID.Rew_On;
                    break;
                case 5:
                case 6:
                    MessageID = DNDeviceMessageID.Record_On;
                    break;
                // Code 2 after record or EOL sends only their Off message. After fast forward it
                // sends FF_Off and Listen_On at once and Listen_Off at the end; after 1 it sends
                // Listen_On and then Listen_Off. After any other state, such as rewind or a
                // repeated 2, it sends None.
                case 2:
                    switch (OldState)
                    {
                        case 5:
                        case 6:
                            MessageID = DNDeviceMessageID.Record_Off;
                            break;
                        case 33:
                        case 34:
                            MessageID = DNDeviceMessageID.EOL_Off;
                            break;
                        case 8:
                            MessageID = DNDeviceMessageID.FF_Off;
                            SendMessageToCaller(MessageID);
                            MessageID = DNDeviceMessageID.Listen_On;
                            SendMessageToCaller(MessageID);
                            MessageID = DNDeviceMessageID.Listen_Off;
                            break;
                        case 1:
                            MessageID = DNDeviceMessageID.Listen_On;
                            SendMessageToCaller(MessageID);
                            MessageID = DNDeviceMessageID.Listen_Off;
                            break;
                    }
                    break;
                case 33:
                case 34:
                    MessageID = DNDeviceMessageID.EOL_On;
                    break;
                // Code 1 closes record or EOL with their Off message. After rewind it sends
                // Rew_Off and Stop_On at once and Stop_Off at the end; after 2 it sends Stop_On
                // and then Stop_Off; after anything else, fast forward or a repeated 1 included,
                // it sends None.
                case 1:
                    switch (OldState)
                    {
                        case 5:
                        case 6:
                            MessageID = DNDeviceMessageID.Record_Off;
                            break;
                        case 33:
                        case 34:
                            MessageID = DNDeviceMessageID.EOL_Off;
                            break;
                        case 16:
                            MessageID = DNDeviceMessageID.Rew_Off;
                            SendMessageToCaller(MessageID);
                            MessageID = DNDeviceMessageID.Stop_On;
                            SendMessageToCaller(MessageID);
                            MessageID = DNDeviceMessageID.Stop_Off;
                            break;
                        case 2:
                            MessageID = DNDeviceMessageID.Stop_On;
                            SendMessageToCaller(MessageID);
                            MessageID = DNDeviceMessageID.Stop_Off;
                            break;
                    }
                    break;
            }
            // The raw code is stored even when it produced None, so the next report's transition
            // is judged against it.
            OldState = base.ReceiveData.Bytes[1];
            SendMessageToCaller(MessageID);
        }
    }
}
