
namespace ValreRia.Core.Device
{
    /// <summary>
    /// Klasse zur Dictier Geräte-Handhabung der Geräte DPM 9450-52
    /// </summary>
    class DPM9450_52 : HidRecorderDeviceBase
    {

        /// <summary>
        /// Konstante: Wert für Insert-Button gesetzt
        /// </summary>
		const int DPM9450_52InsertPressed= 0x14;

        /// <summary>
        /// Konstante: Wert für Stop-Button gesetzt
        /// </summary>
		const int DPM9450_52StopPressed = 0x01;

        /// <summary>
        /// Konstante: Wert für Record-Button gesetzt
        /// </summary>
        const int DPM9450_52RecordPressed = 0x20;

        /// <summary>
        /// Konstante: Wert für Play-Button gesetzt
        /// </summary>
        const int DPM9450_52PlayPressed = 0x10;

        /// <summary>
        /// Konstante: Wert für FastRewind-Button gesetzt
        /// </summary>
        const int DPM9450_52FastRewindPressed = 0x80;

        /// <summary>
        /// Konstante: Wert für FastForward-Button gesetzt
        /// </summary>
        const int DPM9450_52FastForwardPressed = 0x12;

        /// <summary>
        /// Konstante: Wert für EOL-Button gesetzt
        /// </summary>
        const int DPM9450_52EOLPressed = 0x18;

        /// <summary>
        /// Konstante: Wert für DictationLockSet-Button gesetzt
        /// </summary>
        const int DPM9450_52DLSPressed = 0x50;

        /// <summary>
        /// Konstante: LED rot
        /// </summary>
        const int DPM9450_52LEDRed = 0x00;

        /// <summary>
        /// Konstante: LED grün
        /// </summary>
        const int DPM9450_52LEDGreen = 0x01;

        /// <summary>
        /// Konstante: LEDMode an
        /// </summary>
        const int DPM9450_52LEDON = 0x00;

        /// <summary>
        /// Konstante: LEDMode slow blinking
        /// </summary>
        const int DPM9450_52LEDSLOW = 0x01;

        /// <summary>
        /// Konstante: LEDMode fast blinking
        /// </summary>
        const int DPM9450_52LEDFAST = 0x02;

        /// <summary>
        /// Konstante: LEDMode aus
        /// </summary>
        const int DPM9450_52LEDOFF = 0x03;

        /// <summary>
        /// Name für den Geräte-Empfangsthread
        /// </summary>
		protected override string DeviceThreadName
		{
			get { return ("DPM9450_52-DeviceThread"); }
		}

        /// <summary>
        /// Konstruktor der Klasse
        /// </summary>
		public DPM9450_52() : base(EnumDevices.USB_DEVICE_PHILIPS_DPM9450_52 ,false)
        {

		}

        /// <summary>
        /// Setze LED-Zustände des Digital-Recorders DPM
        /// </summary>
        /// <param name="LEDStatus">Gewünschter LED-Status</param>
        /// <param name="mode">Bearbeitungsmodus</param>
        public override void SetLEDState(EnumLEDStatus LEDStatus, OperationMode mode = OperationMode.Neutral)
		{
			// Defaults stand for red and off, so an unknown LEDStatus turns the red LED off after
			// the cleanup below.
			EnumLEDMode LEDMode = EnumLEDMode.LEDOff;
			EnumLEDColor LEDColor = EnumLEDColor.LEDRed;

			// Both LEDs are switched off before the new state is applied, so at most the requested
			// colour stays lit.
			CleanupAllLED();

			switch (LEDStatus)
			{
				case EnumLEDStatus.LEDRecordON:
					LEDMode = EnumLEDMode.LEDOn;
					LEDColor = EnumLEDColor.LEDRed;
					break;

				case EnumLEDStatus.LEDRecordOFF:
					LEDMode = EnumLEDMode.LEDOff;
					LEDColor = EnumLEDColor.LEDRed;
					break;

				case EnumLEDStatus.LEDRecordBLINK:
					LEDMode = EnumLEDMode.LEDblinkFast;
					LEDColor = EnumLEDColor.LEDRed;
					break;

				case EnumLEDStatus.LEDInsertON:
					LEDMode = EnumLEDMode.LEDOn;
					LEDColor = EnumLEDColor.LEDOrange;
					break;

				case EnumLEDStatus.LEDInsertBLINK:
					LEDMode = EnumLEDMode.LEDblinkFast;
					LEDColor = EnumLEDColor.LEDOrange;
					break;

				case EnumLEDStatus.LEDInsertOFF:
					LEDMode = EnumLEDMode.LEDOff;
					LEDColor = EnumLEDColor.LEDOrange;
					break;
			}

			// This is the overload without an LED number; it is not shown here and is expected to
			// reach SetLEDStateEx below.
			SetLEDStateEx(LEDColor, LEDMode);
		}

        /// <summary>
        /// Setze LED-Zustände des Digital-Recorders DPM
        /// </summary>
        /// <param name="LEDNr">LEDNr</param>
        /// <param name="Color">Farbe der LED</param>
        /// <param name="Mode">LED-Modus des Recorders</param>
        /// <param name="mode">Bearbeitungsmodus</param>
        public override void SetLEDStateEx(byte LEDNr, EnumLEDColor Color, EnumLEDMode Mode, OperationMode mode = OperationMode.Neutral)
		{

			// redLED holds the mode value (0 on, 1 slow, 2 fast, 3 off), not the red LED; greenLED
			// selects the LED: 0 red, 1 green.
			byte redLED = 0x03;			// Rote LED
			byte greenLED = 0x00;		// Grüne LED

			// An unknown Mode keeps the default 0x03, which turns the LED off.
			switch (Mode)
			{
				case EnumLEDMode.LEDblinkFast:
					redLED = 0x02;
					break;
				case EnumLEDMode.LEDblinkSlow:
					redLED = 0x01;
					break;
				case EnumLEDMode.LEDOn:
					redLED = 0x00;
					break;
				case EnumLEDMode.LEDOff:
					redLED = 0x03;
					break;
			}

			// Orange and all colours light both LEDs in the same mode: green here, red in the
			// final call once greenLED is back to 0.
			if (Color == EnumLEDColor.LEDOrange)
			{
				greenLED = 0x01;
				SetLEDs(greenLED, redLED);
				greenLED = 0x00;
			}
			else if (Color == EnumLEDColor.LEDAllColors)
			{
				greenLED = 0x01;
				SetLEDs(greenLED, redLED);
				greenLED = 0x00;
			}
			else if (Color == EnumLEDColor.LEDRed)
			{
				greenLED = 0x00;
			}
			else if (Color == EnumLEDColor.LEDGreen)
			{
				greenLED = 0x01;
			}
			else if (Color == EnumLEDColor.LEDBlue)
			{
				// Blue has no LED on this device, so nothing is sent.
				return;
			}

			// Green, red, orange and all colours end here; any other colour also reaches this call
			// with red selected.
			SetLEDs(greenLED, redLED);
		}

        /// <summary>
        /// Schalte alle LED-Modi des Geräts aus
        /// </summary>
        public override void CleanupAllLED()
		{
			SetLEDs(DPM9450_52LEDRed, DPM9450_52LEDOFF);
			SetLEDs(DPM9450_52LEDGreen, DPM9450_52LEDOFF);
		}

        /// <summary>
        /// Setzt LED-Modi des Geräts ein
        /// </summary>
        /// <param name="LED">Farbe des LEDs des Recorders</param>
        /// <param name="Mode">Modus der LEDs</param>
        protected void SetLEDs(byte LED, byte Mode)
		{
			// Bits 0-1 of the LED byte carry the red mode and bits 2-3 the green mode, so one LED
			// can change while the other keeps its mode.
			ushort LedByte = 0x00;

			switch (LED)
			{
				case DPM9450_52LEDRed:
					// Keeps the green bits and clears the red ones; e.g. previous byte 0x0F with
					// red on (0) gives 0x0C.
					SendingData.Bytes[0] = (byte)(SendingData.Bytes[0] & 0x0C);
					LedByte = (ushort)(SendingData.Bytes[0] | (ushort)Mode);
					break;
				case DPM9450_52LEDGreen:
					// Moves the mode into bits 2-3; slow blink 0x01 becomes 0x04.
					Mode = (byte)(Mode << 2);
					SendingData.Bytes[0] = (byte)(SendingData.Bytes[0] & 0x03);
					LedByte = (ushort)(SendingData.Bytes[0] | (ushort)Mode);
					break;
			}

			// The whole 64-byte buffer is cleared after the LED byte has been worked out, so only
			// byte 0 of the report carries data.
			for (int i = 0; i < 64; i++)
			{
				SendingData.Bytes[i] = 0;
			}

			SendingData.ReportID = 0x00;
			// The new byte stays in the buffer and is read back as the starting point of the next
			// call, so the two LEDs have to be set one after the other through this method.
			SendingData.Bytes[0] = (byte)LedByte;

			SendCommandToDevice();
		}

        /// <summary>
        /// Prüft, ob der Recorder DPM an sich verwendet werden kann
        /// </summary>
        /// <param name="hidDevice">Recorder DPM </param>
        /// <returns></returns>
        protected override bool Matches(THidDevice hidDevice)
        {
            // The match check is shared with the DPM9400_52 family.
            return (HidDeviceBase.MatchesP_DPM9400_52(hidDevice));
        }

        /// <summary>
        /// Initialisiert den jeweiligen Recorder
        /// </summary>
        protected override void InitDevice()
		{
			// All LEDs start switched off when the device is opened.
			CleanupAllLED();
		}

        /// <summary>
        /// Verarbeitung der empfangenen Daten
        /// </summary>
        protected override void HandleData()
		{
			DNDeviceMessageID msg = DNDeviceMessageID.None;

			// 0 is skipped before OldState is updated, so the next report is still compared with
			// the last button that was seen.
			if (ReceiveData.Bytes[0] == 0)
			{
				//Listen_Off gesendet im Play-Modus. 
				//Deshalb kann ich hier einfach return setzen, 
				//ohne das Play-Signal immer wieder auszulösen
				return;
			}
			byte do_ = ReceiveData.Bytes[0];
			switch (do_)
			{
				case 0x03:
				case 0x05:
				case 0x09:
				case 0x21:
				case 0x41:
					// These codes are raised by 0x0F onto the values the switch below handles,
					// e.g. 0x03 becomes 0x12 (fast forward), 0x05 becomes 0x14 (insert), 0x09
					// becomes 0x18 (EOL), 0x21 becomes 0x30 and 0x41 becomes 0x50 (DLS).
					ReceiveData.Bytes[0] += 0x0F;
					break;// FW 1.06, I use info in bytearray with right code for device
			}

			// A report that repeats the last state sends nothing, so holding a button gives one On
			// message only.
			if (ReceiveData.Bytes[0] != OldState)
			{
				do_ = ReceiveData.Bytes[0];
				switch (do_)
				{
					case DPM9450_52StopPressed /*0x01*/:
						// Stop ends a held button with its Off message; only a stop from some
						// other state sends Stop_On and Stop_Off.
						switch (OldState)
						{
							case DPM9450_52EOLPressed /*0x18*/:
								msg = DNDeviceMessageID.EOL_Off;
								break;

							case DPM9450_52FastForwardPressed /*0x12*/:
								msg = DNDeviceMessageID.FF_Off;
								break;

							case DPM9450_52FastRewindPressed /*0x80*/:
								msg = DNDeviceMessageID.Rew_Off;
								break;

							case DPM9450_52InsertPressed /*0x14*/:
								msg = DNDeviceMessageID.InsOvwr_Off;
								break;

							// Returning here leaves OldState at DLS, so every later Stop or Play
							// report is dropped the same way until another code comes in.
							case DPM9450_52DLSPressed /*0x50*/:
								// Set by software - don't handle this state.
								return;

							default:
								// This check never fails here, since the EOL state is already
								// handled by its own case above.
								if (OldState != DPM9450_52EOLPressed)
								{
									msg = DNDeviceMessageID.Stop_On;
									SendMessageToCaller(msg);
									msg = DNDeviceMessageID.Stop_Off;
								}
								break;
						}
						break;

					case DPM9450_52PlayPressed /*0x10*/:
						switch (OldState)
						{
							case DPM9450_52EOLPressed /*0x18*/:
								msg = DNDeviceMessageID.EOL_Off;
								break;

							case DPM9450_52FastRewindPressed /*0x80*/:
								msg = DNDeviceMessageID.Rew_Off;
								break;

							case DPM9450_52FastForwardPressed /*0x12*/:
								msg = DNDeviceMessageID.FF_Off;
								break;

							case DPM9450_52InsertPressed /*0x14*/:
								msg = DNDeviceMessageID.InsOvwr_Off;
								break;

							case DPM9450_52DLSPressed /*0x50*/:
								// Set by software - don't handle this state.
								return;
						}
						// After the Off message for the earlier button, or None when there was no
						// held button before.
						SendMessageToCaller(msg);
						// No Listen messages when switching from EOL or insert
						if (OldState != DPM9450_52EOLPressed && OldState != DPM9450_52InsertPressed)
						{
							msg = DNDeviceMessageID.Listen_On;
							SendMessageToCaller(msg);
							msg = DNDeviceMessageID.Listen_Off;
						}
						break;

					case DPM9450_52InsertPressed/*0x14*/:
						msg = DNDeviceMessageID.InsOvwr_On;
						break;

					case DPM9450_52RecordPressed /*0x20*/:
						// Playtimes problem solve here!!
						if (OldState != 0x24 && OldState != 0x22 && OldState != 0x28)
						{
							msg = DNDeviceMessageID.Record_On;
							SendMessageToCaller(msg);
							msg = DNDeviceMessageID.Record_Off;
						}
						break;

					case DPM9450_52FastRewindPressed /*0x80*/:
						msg = DNDeviceMessageID.Rew_On;
						break;

					case DPM9450_52FastForwardPressed /*0x12*/:
						msg = DNDeviceMessageID.FF_On;
						break;

					case DPM9450_52EOLPressed /*0x018*/:
						msg = DNDeviceMessageID.EOL_On;
						break;
				}

				// OldState is updated before the last message is sent, so a caller that reacts to
				// it already sees the new state.
				OldState = ReceiveData.Bytes[0];
				SendMessageToCaller(msg);
			}
		}
    }
}
