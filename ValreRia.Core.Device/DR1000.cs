
namespace ValreRia.Core.Device
{
    /// <summary>
    /// Klasse zur Dictier Geräte-Handhabung der Geräte DR1000
    /// </summary>
    class DR1000 : HidDeviceBase
    {
        /// <summary>
        /// Konstante: Wert für EOL-Button gesetzt
        /// </summary>
		const int dr1EOLPressed = 0x01;

        /// <summary>
        /// Konstante: Wert für Play-Button gesetzt
        /// </summary>
        const int dr1PlayPressed = 0x02;

        /// <summary>
        /// Konstante: Wert für FastRewind-Button gesetzt
        /// </summary>
        const int dr1FastRewindPressed = 0x04;

        /// <summary>
        /// Konstante: Wert für FastForward-Button gesetzt
        /// </summary>
        const int dr1FastForwardPressed = 0x08;

        /// <summary>
        /// Konstante: Wert für Record-Button gesetzt
        /// </summary>
        const int dr1RecordPressed = 0x10;

        /// <summary>
        /// Konstante: Wert für Insert-Button gesetzt
        /// </summary>
        const int dr1InsertPressed = 0x20;
		/// <summary>
		/// A report of 0 means every button was released; the button held before it decides which
		/// Off message is sent.
		/// </summary>
		const int dr1KeyReleased = 0x00;

        /// <summary>
		/// Default-Name für den Geräte-Empfangsthread
        /// </summary>
        protected override string DeviceThreadName
		{
			get { return ("DR1000-DeviceThread"); }
		}

        /// <summary>
        /// Konstruktor der Klasse
        /// </summary>
		public DR1000() : base(EnumDevices.USB_DEVICE_OLYMPUS_DR1000,false)
        {
		}

        /// <summary>
        /// Prüft, ob der Recorder DR1000 an sich verwendet werden kann
        /// </summary>
        /// <param name="hidDevice">Recorder DR1000 </param>
        /// <returns></returns>
        protected override bool Matches(THidDevice hidDevice)
        {
            return (HidDeviceBase.MatchesO_DR1000_2000(hidDevice));
        }

        /// <summary>
        /// Verarbeitung der empfangenen Daten
        /// </summary>
        protected override void HandleData()
		{
			DNDeviceMessageID msg = DNDeviceMessageID.None;

			// A value in byte 1 overrides byte 0, so EOL and insert arrive as if the device had
			// sent their byte 0 code.
			if (ReceiveData.Bytes[1] == 0x04)
			{
				ReceiveData.Bytes[0] = dr1EOLPressed;
			}

			if (ReceiveData.Bytes[1] == 0x40) 
			{
				ReceiveData.Bytes[0] = dr1InsertPressed;
			}

			switch (ReceiveData.Bytes[0])
			{
				case dr1FastRewindPressed /*0x04*/:
					msg = DNDeviceMessageID.Rew_On;
					break;

				case dr1FastForwardPressed /*0x08*/:
					msg = DNDeviceMessageID.FF_On;
					break;

				case dr1PlayPressed /*0x02*/:
					msg = DNDeviceMessageID.Listen_On;
					break;

				case dr1EOLPressed /*0x01*/:
					msg = DNDeviceMessageID.EOL_On;
					break;

				case dr1RecordPressed /*0x10*/:
					msg = DNDeviceMessageID.Record_On;
					break;

				case dr1InsertPressed /*0x20*/:
					msg = DNDeviceMessageID.InsOvwr_On;
					break;

				case dr1KeyReleased /*0x00*/:

					if (OldState == dr1FastRewindPressed /*0x04*/)
					{
						msg = DNDeviceMessageID.Rew_Off;
					}

					if (OldState == dr1FastForwardPressed /*0x08*/)
					{
						msg = DNDeviceMessageID.FF_Off;
					}

					if (OldState == dr1PlayPressed /*0x02*/)
					{
						msg = DNDeviceMessageID.Listen_Off;
					}

					if (OldState == dr1EOLPressed /*0x01*/)
					{
						msg = DNDeviceMessageID.EOL_Off;
					}

					if (OldState == dr1RecordPressed /*0x010*/)
					{
						msg = DNDeviceMessageID.Record_Off;
					}

					if (OldState == dr1InsertPressed /*0x020*/)
					{
						msg = DNDeviceMessageID.InsOvwr_Off;
					}
					break;

				// These combined codes give no message, but they still become OldState, so the
				// release that follows sends no Off message.
				case 0x03:
					break;

				case 0x05:
					break;

				case 0x06:
					break;

				case 0x07:
					break;
			}

			// Unlike the DPM driver, repeated reports are not filtered, so every report, even a
			// repeat, sends a message (None included).
			OldState = ReceiveData.Bytes[0];
			SendMessageToCaller(msg);
		}
    }
}
