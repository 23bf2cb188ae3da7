/*
 * Turns this recorder's HID traffic into device setup, LED control and caller messages. InitDevice
 * and SetLEDs each build their output report in place in the shared SendingData buffer and send it
 * with SendCommandToDevice, and all LED requests end up in SetLEDs. HandleData rewrites the
 * incoming ReceiveData report so that byte 0 holds one button code. It then compares that code
 * with OldState to decide which On or Off messages to send.
 */
namespace ValreRia.Core.Device
{
    /// <summary>
    /// DR2100, 2200 and 2300 recorders
    /// </summary>
    class DR2100_2200_2300 : HidRecorderDeviceBase
    {
        public DR2100_2200_2300(EnumDevices givenDevice) :
            base(givenDevice, false)
        { }

        protected override string DeviceThreadName
        {
            get
            {
                return "DR2100_2200_2300-DeviceThread";
            }
        }

        /// <summary>
        /// Re-entry guard for HandleData, cleared on both of its exits; a report arriving while a
        /// previous one is still being handled is dropped without any message.
        /// </summary>
        bool InAction;
        // DR2100, 2200, 2300 Recorder button definitions
        private const int dr21EOLPressed = 4;
        /// <summary>
        /// These are button codes as they stand in ReceiveData.Bytes[0] after HandleData has
        /// rewritten the report; fast forward is 10, which is not a single bit.
        /// </summary>
        private const int dr21Stop = 1;
        private const int dr21PlayPressed = 2;
        private const int dr21FastRewindPressed = 8;
        private const int dr21FastForwardPressed = 10;
        private const int dr21RecordPressed = 16;
        /// <summary>
        /// Besides the insert code, this value 64 is the number of SendingData bytes that SetLEDs
        /// and InitDevice zero before building a command.
        /// </summary>
        private const int dr21InsertPressed = 64;

        //LED Nr
        private const int LED_Nr_RED = 0;
        /// <summary>
        /// LED numbers 0 to 3 go into byte 13 of an LED command; CleanupAllLED covers the whole
        /// range, while the mapping methods address only red and insert.
        /// </summary>
        private const int LED_Nr_GREEN = 1;
        private const int LED_Nr_BLUE = 2;
        private const int LED_Nr_INSERT = 3;

        //LED Mode
        private const int LED_Mode_OFF = 0;
        /// <summary>
        /// Mode values go into byte 14; the mapping methods never pick BlinkSlow, so slow and fast
        /// blink requests both become BlinkQuick.
        /// </summary>
        private const int LED_Mode_BlinkSlow = 1;
        private const int LED_Mode_BlinkQuick = 2;
        private const int LED_Mode_ON = 3;


        #region "Functions"

        /// <summary>
        /// Sends exactly one LED command; a status with no case leaves LED and Mode at 0, which
        /// sends red off.
        /// </summary>
        public override void SetLEDState(EnumLEDStatus LEDStatus, OperationMode mode = OperationMode.Neutral)
        {

            byte LED = 0;
            byte Mode = 0;

            switch (LEDStatus)
            {
                case EnumLEDStatus.LEDRecordON:
                    LED = LED_Nr_RED;
                    Mode = LED_Mode_ON;
                    break;
                case EnumLEDStatus.LEDRecordOFF:
                    LED = LED_Nr_RED;
                    Mode = LED_Mode_OFF;
                    break;
                case EnumLEDStatus.LEDRecordBLINK:
                    LED = LED_Nr_RED;
                    Mode = LED_Mode_BlinkQuick;
                    break;

                case EnumLEDStatus.LEDInsertON:
                    LED = LED_Nr_INSERT;
                    Mode = LED_Mode_ON;
                    break;
                case EnumLEDStatus.LEDInsertOFF:
                    LED = LED_Nr_INSERT;
                    Mode = LED_Mode_OFF;
                    break;
                case EnumLEDStatus.LEDInsertBLINK:
                    LED = LED_Nr_INSERT;
                    Mode = LED_Mode_BlinkQuick;
                    break;
            }

            SetLEDs(LED, Mode);
        }

        /// <summary>
        /// The LED is chosen by Color: red drives LED 0 and orange drives the insert LED 3. A
        /// colour and mode pair that matches no branch sends nothing.
        /// </summary>
        public override void SetLEDStateEx(byte LEDNr, EnumLEDColor Color, EnumLEDMode Mode, OperationMode mode = OperationMode.Neutral)
        {
            if ((Color == EnumLEDColor.LEDRed) && (Mode == EnumLEDMode.LEDOff))
            {
                SetLEDs(LED_Nr_RED, LED_Mode_OFF);
            }
            else if ((Color == EnumLEDColor.LEDRed) && (Mode == EnumLEDMode.LEDOn))
            {
                SetLEDs(LED_Nr_RED, LED_Mode_ON);
            }
            else if ((Color == EnumLEDColor.LEDRed) && ((Mode == EnumLEDMode.LEDblinkFast) || (Mode == EnumLEDMode.LEDblinkSlow)))
            {
                SetLEDs(LED_Nr_RED, LED_Mode_BlinkQuick);
            }
            else if ((Color == EnumLEDColor.LEDOrange) && (Mode == EnumLEDMode.LEDOff))
            {
                SetLEDs(LED_Nr_INSERT, LED_Mode_OFF);
            }
            else if ((Color == EnumLEDColor.LEDOrange) && (Mode == EnumLEDMode.LEDOn))
            {
                SetLEDs(LED_Nr_INSERT, LED_Mode_ON);
            }
            else if ((Color == EnumLEDColor.LEDOrange) && ((Mode == EnumLEDMode.LEDblinkFast) || (Mode == EnumLEDMode.LEDblinkSlow)))
            {
                SetLEDs(LED_Nr_INSERT, LED_Mode_BlinkQuick);
            }
            else if(Color == EnumLEDColor.LEDAllColors)
            {
                // Off for all colours clears all four LED numbers, while On and blink address only
                // red and insert.
                if(Mode == EnumLEDMode.LEDOff)
                {
                    CleanupAllLED();
                }
                else if (Mode == EnumLEDMode.LEDOn)
                {
                    SetLEDs(LED_Nr_RED, LED_Mode_ON);
                    SetLEDs(LED_Nr_INSERT, LED_Mode_ON);
                }
                else if ((Mode == EnumLEDMode.LEDblinkFast) || (Mode == EnumLEDMode.LEDblinkSlow))
                {
                    SetLEDs(LED_Nr_RED, LED_Mode_BlinkQuick);
                    SetLEDs(LED_Nr_INSERT, LED_Mode_BlinkQuick);
                }
            }
        }

        public override void CleanupAllLED()
        {
            // Sends four separate commands, one for each LED number from 0 to 3, each with mode
            // off.
            for (byte i = 0; i < 4; i++)
            {
                SetLEDs(i, LED_Mode_OFF);
            }
        }

        /// <summary>
        /// Zeroes the buffer first so that bytes left by InitDevice or an earlier call cannot leak
        /// in. Afterwards only bytes 0, 1, 11 and 12 and the LED and mode in bytes 13 and 14 can be
        /// nonzero.
        /// </summary>
        protected void SetLEDs(byte LED, byte Mode)
        {
            for (int i = 0; i < dr21InsertPressed; i++)
            {
                SendingData.Bytes[i] = 0;
            }

            SendingData.ReportID = 0;
            SendingData.Bytes[0] = 0xE1;
            SendingData.Bytes[1] = 0x07;
            SendingData.Bytes[11] = 0x03;
            SendingData.Bytes[12] = 0x02;
            SendingData.Bytes[13] = LED;
            SendingData.Bytes[14] = Mode;
            SendCommandToDevice();
        }

        /// <summary>
        /// Sends a fixed sequence of 0xE0 commands, selected by byte 1, and then one 0xE1 0x07
        /// command. The buffer is zeroed only once, so each command carries byte 2 as the previous
        /// command left it.
        /// </summary>
        protected override void InitDevice()
        {
            for (byte i = 0; i < dr21InsertPressed; i++)
            {
                SendingData.Bytes[i] = 0x00;
            }

            SendingData.ReportID = 0;
            SendingData.Bytes[0] = 0xE0;


            SendingData.Bytes[0] = 0xE0;
            SendingData.Bytes[1] = 0x02;
            SendCommandToDevice();

            SendingData.Bytes[0] = 0xE0;
            SendingData.Bytes[1] = 0x06;
            SendCommandToDevice();

            // These loops send seventeen 0xF0 commands, with byte 2 stepping through 1–5, 11–16
            // and 20–25, and leave byte 2 at 25.
            for (byte i = 1; i < 6; i++)
            {
                SendingData.Bytes[0] = 0xE0;
                SendingData.Bytes[1] = 0xf0;
                SendingData.Bytes[2] = i;
                SendCommandToDevice();
            }

            for (byte i = 11; i < 17; i++)
            {
                SendingData.Bytes[0] = 0xE0;
                SendingData.Bytes[1] = 0xf0;
                SendingData.Bytes[2] = i;
                SendCommandToDevice();
            }
            for (byte i = 20; i < 26; i++)
            {
                SendingData.Bytes[0] = 0xE0;
                SendingData.Bytes[1] = 0xf0;
                SendingData.Bytes[2] = i;
                SendCommandToDevice();
            }

            SendingData.Bytes[0] = 0xE0;
            SendingData.Bytes[1] = 0x05;
            // This resets byte 2 to 0 after the loops, so every later command in this method
            // carries 0 there.
            SendingData.Bytes[2] = 0x00;
            SendCommandToDevice();

            SendingData.Bytes[0] = 0xE0;
            SendingData.Bytes[1] = 0x0E;
            SendCommandToDevice();

            SendingData.Bytes[0] = 0xE0;
            SendingData.Bytes[1] = 0x10;
            SendCommandToDevice();

            SendingData.Bytes[0] = 0xE0;
            SendingData.Bytes[1] = 0x12;
            SendCommandToDevice();

            SendingData.Bytes[0] = 0xE0;
            SendingData.Bytes[1] = 0x14;
            SendCommandToDevice();

            SendingData.Bytes[0] = 0xE0;
            SendingData.Bytes[1] = 0x13;
            SendCommandToDevice();

            SendingData.Bytes[0] = 0xE0;
            SendingData.Bytes[1] = 0x13;
            SendCommandToDevice();

            SendingData.Bytes[0] = 0xE0;
            SendingData.Bytes[1] = 0x07;
            SendCommandToDevice();

            SendingData.Bytes[0] = 0xE0;
            SendingData.Bytes[1] = 0x0F;
            SendCommandToDevice();

            SendingData.Bytes[0] = 0xE0;
            SendingData.Bytes[1] = 0x11;
            SendCommandToDevice();

            SendingData.Bytes[0] = 0xE0;
            SendingData.Bytes[1] = 0x0D;
            SendCommandToDevice();

            SendingData.Bytes[0] = 0xE0;
            SendingData.Bytes[1] = 0x0C;
            SendCommandToDevice();

            SendingData.Bytes[0] = 0xE0;
            SendingData.Bytes[1] = 0x00;
            SendCommandToDevice();

            //Dictate Ready Button on
            SendingData.Bytes[0] = 0xE1;
            // This reuses the 0xE1 0x07 header of SetLEDs, with byte 11 set to 0x02, byte 13 set
            // to 0x01, and bytes 12 and 14 still 0 from the initial zeroing.
            SendingData.Bytes[1] = 0x07;
            SendingData.Bytes[11] = 0x02;
            SendingData.Bytes[13] = 0x01;
            SendCommandToDevice();
        }

        protected override bool Matches(THidDevice hidDevice)
        {
            return MatchesO_DR2100_2300(hidDevice);
        }

        /// <summary>
        /// Rewrites the report in place and skips it if it is unchanged from OldState; otherwise it
        /// sends one or two messages. A code that no case handles still leaves ID as None, and None
        /// is stored and sent like any other message.
        /// </summary>
        protected override void HandleData() 
        {
            DNDeviceMessageID ID = DNDeviceMessageID.None;

            if (InAction)
                return;
            InAction = true;

            // EOL arrives in byte 1 and insert in byte 3; each is moved into byte 0 and its source
            // byte is cleared. Insert is checked second, so it wins if both are present.
            if (ReceiveData.Bytes[1] == dr21EOLPressed)
            {
                ReceiveData.Bytes[0] = dr21EOLPressed;
                ReceiveData.Bytes[1] = 0;
            }

            if (ReceiveData.Bytes[3] == 1)
            {
                ReceiveData.Bytes[0] = dr21InsertPressed;
                ReceiveData.Bytes[3] = 0;
            }

            // Raw byte 0 values 6, 20 and 5 become rewind (8), and 9 and 24 become fast forward
            // (10); a byte 1 of 8 also means rewind. For example, byte 0 = 24 becomes 10 and
            // yields FF_On.
            if (ReceiveData.Bytes[0] == 6)
            {
                ReceiveData.Bytes[0] = 0x8;
            }

            if (ReceiveData.Bytes[1] == 0x8)
            {
                ReceiveData.Bytes[0] = dr21FastRewindPressed;
                ReceiveData.Bytes[1] = 0;
            }

            if (ReceiveData.Bytes[0] == 20)
            {
                ReceiveData.Bytes[0] = dr21FastRewindPressed;
            }

            if (ReceiveData.Bytes[0] == 5)
            {
                ReceiveData.Bytes[0] = dr21FastRewindPressed;
            }

            if (ReceiveData.Bytes[0] == 9)
            {
                ReceiveData.Bytes[0] = dr21FastForwardPressed;
            }

            if (ReceiveData.Bytes[0] == 24)
            {
                ReceiveData.Bytes[0] = dr21FastForwardPressed;
            }

            // An unchanged state produces no message, and the guard must be released on this path
            // too.
            if (OldState == ReceiveData.Bytes[0])
            {
                InAction = false;
                return;
            }

            switch (ReceiveData.Bytes[0])
			{
				case dr21EOLPressed:
					ID = DNDeviceMessageID.EOL_On;
					break;

				case dr21InsertPressed:
					ID = DNDeviceMessageID.InsOvwr_On;
					break;

				// After a held button (EOL, insert, fast forward, rewind), Stop, Play and Record
				// only send that button's Off. From any other previous state they send their own
				// On at once and their Off at the end.
				case dr21Stop:
                    switch (OldState)
                    {
					    case dr21EOLPressed:
						    ID = DNDeviceMessageID.EOL_Off;
						    break;

					    case dr21InsertPressed:
						    ID = DNDeviceMessageID.InsOvwr_Off;
						    break;

					    case dr21FastForwardPressed:
						    ID = DNDeviceMessageID.FF_Off;
						    break;

					    case dr21FastRewindPressed:
						    ID = DNDeviceMessageID.Rew_Off;
						    break;

					    default:
						    ID = DNDeviceMessageID.Stop_On;
						    SendMessageToCaller(ID);
						    ID = DNDeviceMessageID.Stop_Off;
						    break;
                    }
					break;

				case dr21FastForwardPressed:
					ID = DNDeviceMessageID.FF_On;
					break;

				case dr21FastRewindPressed:
					ID = DNDeviceMessageID.Rew_On;
					break;

				case dr21PlayPressed:
                    switch (OldState)
                    {
					    case dr21EOLPressed:
						    ID = DNDeviceMessageID.EOL_Off;
						    break;

					    case dr21InsertPressed:
						    ID = DNDeviceMessageID.InsOvwr_Off;
						    break;

					    case dr21FastForwardPressed:
						    ID = DNDeviceMessageID.FF_Off;
						    break;

					    case dr21FastRewindPressed:
						    ID = DNDeviceMessageID.Rew_Off;
						    break;

					    default:
						    ID = DNDeviceMessageID.Listen_On;
						    SendMessageToCaller(ID);
						    ID = DNDeviceMessageID.Listen_Off;
						    break;
                    }
					break;

				case dr21RecordPressed:
                    switch (OldState)
                    {
					    case dr21EOLPressed:
						    ID = DNDeviceMessageID.EOL_Off;
						    break;

					    case dr21InsertPressed:
						    ID = DNDeviceMessageID.InsOvwr_Off;
						    break;

					    case dr21FastForwardPressed:
						    ID = DNDeviceMessageID.FF_Off;
						    break;

					    case dr21FastRewindPressed:
						    ID = DNDeviceMessageID.Rew_Off;
						    break;

					    default:
                            ID = DNDeviceMessageID.Record_On;
						    SendMessageToCaller(ID);
						    ID = DNDeviceMessageID.Record_Off;
						    break;
                    }
					break;
            }

            OldState = ReceiveData.Bytes[0];
            SendMessageToCaller(ID);

            InAction = false;
        }
		#endregion
	}
}
