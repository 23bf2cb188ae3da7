
namespace ValreRia.Core.Device
{
    /// <summary>
    /// Klasse zur Dictier Geräte-Handhabung der Geräte DR1200
    /// </summary>
    class DR1200 : HidDeviceBase
    {
        /// <summary>
        /// Konstante: Wert für EOL-Button gesetzt
        /// </summary>
		const int dr12EOLPressed = 0x01;

        /// <summary>
        /// Konstante: Wert für Play-Button gesetzt
        /// </summary>
        const int dr12PlayPressed = 0x02;

        /// <summary>
        /// Konstante: Wert für FastRewind-Button gesetzt
        /// </summary>
        const int dr12FastRewindPressed = 0x04;

        /// <summary>
        /// Konstante: Wert für FastForward-Button gesetzt
        /// </summary>
        const int dr12FastForwardPressed = 0x08;

        /// <summary>
        /// Konstante: Wert für Record-Button gesetzt
        /// </summary>
        const int dr12RecordPressed = 0x10;

        /// <summary>
        /// Konstante: Wert für Insert-Button gesetzt
        /// </summary>
        const int dr12InsertPressed = 0x20;
		const int dr12KeyReleased = 0x00;

        /// <summary>
		/// Default-Name für den Geräte-Empfangsthread
        /// </summary>
        protected override string DeviceThreadName
		{
			get { return ("DR1200-DeviceThread"); }
		}

        /// <summary>
        /// Konstruktor der Klasse
        /// </summary>
        public DR1200()
            : base(EnumDevices.USB_DEVICE_OLYMPUS_DR1200, false)
        {
        }

        /// <summary>
        /// Prüft, ob der Recorder DR1200 an sich verwendet werden kann
        /// </summary>
        /// <param name="hidDevice">Recorder DR1200</param>
        /// <returns></returns>
        protected override bool Matches(THidDevice hidDevice)
        {
            return (HidDeviceBase.MatchesO_DR1200(hidDevice));
        }

        /// <summary>
        /// Verarbeitung der empfangenen Daten
        /// </summary>
        protected override void HandleData()
        {
            DNDeviceMessageID msg = DNDeviceMessageID.None;

            // EOL comes from byte 1 and insert from byte 3; if both are set, insert wins because
            // it is checked last.
            if (ReceiveData.Bytes[1] == 0x04)
            {
                ReceiveData.Bytes[0] = dr12EOLPressed;
            }

            if (ReceiveData.Bytes[3] == 0x01)
            {
                ReceiveData.Bytes[0] = dr12InsertPressed;
            }

            switch (ReceiveData.Bytes[0])
            {
                case dr12FastRewindPressed /*0x04*/:
                    msg = DNDeviceMessageID.Rew_On;
                    break;

                case dr12FastForwardPressed /*0x08*/:
                    msg = DNDeviceMessageID.FF_On;
                    break;

                case dr12PlayPressed /*0x02*/:
                    msg = DNDeviceMessageID.Listen_On;
                    break;

                case dr12EOLPressed /*0x01*/:
                    msg = DNDeviceMessageID.EOL_On;
                    break;

                case dr12RecordPressed /*0x10*/:
                    msg = DNDeviceMessageID.Record_On;
                    break;

                case dr12InsertPressed /*0x20*/:
                    msg = DNDeviceMessageID.InsOvwr_On;
                    break;

                // Only one Off message is sent, for the button stored in OldState; a release after
                // a combined code sends None.
                case dr12KeyReleased /*0x00*/:

                    if (OldState == dr12FastRewindPressed /*0x04*/)
                    {
                        msg = DNDeviceMessageID.Rew_Off;
                    }

                    if (OldState == dr12FastForwardPressed /*0x08*/)
                    {
                        msg = DNDeviceMessageID.FF_Off;
                    }

                    if (OldState == dr12PlayPressed /*0x02*/)
                    {
                        msg = DNDeviceMessageID.Listen_Off;
                    }

                    if (OldState == dr12EOLPressed /*0x01*/)
                    {
                        msg = DNDeviceMessageID.EOL_Off;
                    }

                    if (OldState == dr12RecordPressed /*0x010*/)
                    {
                        msg = DNDeviceMessageID.Record_Off;
                    }

                    if (OldState == dr12InsertPressed /*0x020*/)
                    {
                        msg = DNDeviceMessageID.InsOvwr_Off;
                    }
                    break;

                // Combined codes send no message, but they still replace OldState, so the On
                // message of the button before them is never matched by an Off message.
                case 0x03:
                    break;

                case 0x05:
                    break;

                case 0x06:
                    break;

                case 0x07:
                    break;
            }

            // There is no check for changes, so a repeated report sends its message again each
            // time.
            OldState = ReceiveData.Bytes[0];
            SendMessageToCaller(msg);
        }
    }
}
