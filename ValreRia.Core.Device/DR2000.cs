
/*
 * Turns each input report from the recorder into dictation button messages for the caller.
 * HandleData first normalizes the report: flags found in Bytes[1] are moved into Bytes[0] as a
 * single button code, and several other Bytes[0] values are collapsed onto the rewind (0x08) or
 * fast-forward (0x0A) codes. The normalized code then picks the message. Press codes give an _On
 * message, while the record, stop and play codes first close any button remembered in OldState
 * with its _Off message. OldState keeps the previous normalized code between reports. Matches uses
 * the same shared device check as DR1000.
 */
namespace ValreRia.Core.Device
{
    /// <summary>
    /// Klasse zur Dictier Geräte-Handhabung der Geräte DR2000
    /// </summary>
    class DR2000 : HidDeviceBase
    {
        /// <summary>
        /// Konstante: Wert für EOL-Button gesetzt
        /// </summary>
		const int dr2EOLPressed = 0x04;

        /// <summary>
        /// Konstante: Wert für Stop-Button gesetzt
        /// </summary>
        const int dr2Stop = 0x01;

        /// <summary>
        /// Konstante: Wert für Play-Button gesetzt
        /// </summary>
        const int dr2PlayPressed = 0x02;

        /// <summary>
        /// Konstante: Wert für FastRewind-Button gesetzt
        /// </summary>
        const int dr2FastRewindPressed = 0x08;

        /// <summary>
        /// Konstante: Wert für FastForward-Button gesetzt
        /// </summary>
        const int dr2FastForwardPressed = 0x0A;

        /// <summary>
        /// Konstante: Wert für Record-Button gesetzt
        /// </summary>
        const int dr2RecordPressed = 0x10;

        /// <summary>
        /// Konstante: Wert für Insert-Button gesetzt
        /// </summary>
        const int dr2InsertPressed = 0x40;

        /// <summary>
        /// Konstante: Wert für BE-Button gesetzt
        /// </summary>
        const int dr2BEPressed = 0x80;

        /// <summary>
		/// Default-Name für den Geräte-Empfangsthread
        /// </summary>
        protected override string DeviceThreadName
		{
			get { return ("DR2000-DeviceThread"); }
		}

        /// <summary>
        /// Konstruktor der Klasse
        /// </summary>
		public DR2000():base(EnumDevices.USB_DEVICE_OLYMPUS_DR2000, false)
		{

		}

        /// <summary>
        /// Prüft, ob der Recorder DR2000 an sich verwendet werden kann
        /// </summary>
        /// <param name="hidDevice">Recorder DR2000</param>
        /// <returns></returns>
        protected override bool Matches(THidDevice hidDevice)
        {
            // Detection is shared with DR1000, so both classes accept exactly the devices that
            // helper accepts.
            return (HidDeviceBase.MatchesO_DR1000_2000(hidDevice));
        }

        /// <summary>
        /// Verarbeitung der empfangenen Daten
        /// </summary>
        protected override void HandleData()
        {
            // Stays None when the normalized code matches no case, and None is still passed to
            // SendMessageToCaller at the end.
            DNDeviceMessageID msg = DNDeviceMessageID.None;

            // The Bytes[1] flags are tested before the Bytes[0] remapping. Each fold clears
            // Bytes[1] so that later Bytes[1] tests do not fire on the same report. Example:
            // Bytes[1]=0x40 sets Bytes[0]=0x40 and Bytes[1]=0, so the tests for 0x80, 0x04 and
            // 0x08 are skipped and InsOvwr_On follows.
            if (ReceiveData.Bytes[1] == 0x40)
            {
                ReceiveData.Bytes[0] = dr2InsertPressed;
                ReceiveData.Bytes[1] = 0;
            }

            if (ReceiveData.Bytes[1] == 0x80)
            {
                ReceiveData.Bytes[0] = dr2BEPressed;
                ReceiveData.Bytes[1] = 0;
            }

            // The folded value 0x04 equals dr2EOLPressed, so this flag yields EOL_On.
            if (ReceiveData.Bytes[1] == 0x04)
            {
                ReceiveData.Bytes[0] = 0x04;
                ReceiveData.Bytes[1] = 0;
            }

            // From here on, alternate Bytes[0] codes 0x06, 0x14 and 0x05 become the rewind code
            // 0x08. Example: Bytes[0]=0x05 becomes 0x08 and gives Rew_On.
            if (ReceiveData.Bytes[0] == 0x06)
            {
                ReceiveData.Bytes[0] = 0x08;
            }

            // A rewind flag in Bytes[1] also overrides whatever Bytes[0] held.
            if (ReceiveData.Bytes[1] == 0x08)
            {
                ReceiveData.Bytes[0] = 0x08;
                ReceiveData.Bytes[1] = 0;
            }

            if (ReceiveData.Bytes[0] == 0x14)
            {
                ReceiveData.Bytes[0] = 0x08;
            }

            if (ReceiveData.Bytes[0] == 0x05)
            {
                ReceiveData.Bytes[0] = 0x08;
            }

            // Codes 0x09 and 0x18 become the fast-forward code 0x0A. A 0x08 produced above is not
            // touched here, because only 0x09 is remapped.
            if (ReceiveData.Bytes[0] == 0x09)
            {
                ReceiveData.Bytes[0] = 0x0A;
            }

            if (ReceiveData.Bytes[0] == 0x18)
            {
                ReceiveData.Bytes[0] = 0x0A;
            }

            switch (ReceiveData.Bytes[0])
            {
                case dr2BEPressed:
                    msg = DNDeviceMessageID.Instruction_On;
                    break;

                case dr2EOLPressed:
                    msg = DNDeviceMessageID.EOL_On;
                    break;

                case dr2InsertPressed:
                    msg = DNDeviceMessageID.InsOvwr_On;
                    break;

                case dr2FastRewindPressed:
                    msg = DNDeviceMessageID.Rew_On;
                    break;

                case dr2FastForwardPressed:
                    msg = DNDeviceMessageID.FF_On;
                    break;

                // When OldState holds a held button, the record code acts as its release and only
                // that button's _Off message is sent. Otherwise Record_On is sent at once and
                // Record_Off after the switch, as a press-release pair. Example: OldState=0x08,
                // then Bytes[0]=0x10 gives Rew_Off only.
                case dr2RecordPressed:
                    switch (OldState)
                    {
                        case dr2BEPressed:
                            msg = DNDeviceMessageID.Instruction_Off;
                            break;

                        case dr2EOLPressed:
                            msg = DNDeviceMessageID.EOL_Off;
                            break;

                        case dr2InsertPressed:
                            msg = DNDeviceMessageID.InsOvwr_Off;
                            break;

                        case dr2FastRewindPressed:
                            msg = DNDeviceMessageID.Rew_Off;
                            break;

                        case dr2FastForwardPressed:
                            msg = DNDeviceMessageID.FF_Off;
                            break;

                        default:
                            msg = DNDeviceMessageID.Record_On;
                            SendMessageToCaller(msg);
                            msg = DNDeviceMessageID.Record_Off;
                            break;
                    }
                    break;

                // Uses the same release-or-pair pattern as record, with Stop_On and Stop_Off for
                // the pair.
                case dr2Stop:
                    switch (OldState)
                    {
                        case dr2BEPressed:
                            msg = DNDeviceMessageID.Instruction_Off;
                            break;

                        case dr2EOLPressed:
                            msg = DNDeviceMessageID.EOL_Off;
                            break;

                        case dr2InsertPressed:
                            msg = DNDeviceMessageID.InsOvwr_Off;
                            break;

                        case dr2FastRewindPressed:
                            msg = DNDeviceMessageID.Rew_Off;
                            break;

                        case dr2FastForwardPressed:
                            msg = DNDeviceMessageID.FF_Off;
                            break;

                        default:
                            msg = DNDeviceMessageID.Stop_On;
                            SendMessageToCaller(msg);
                            msg = DNDeviceMessageID.Stop_Off;
                            break;
                    }
                    break;

                // Uses the same release-or-pair pattern again, with Listen_On and Listen_Off for
                // the pair.
                case dr2PlayPressed:
                    switch (OldState)
                    {
                        case dr2BEPressed:
                            msg = DNDeviceMessageID.Instruction_Off;
                            break;

                        case dr2EOLPressed:
                            msg = DNDeviceMessageID.EOL_Off;
                            break;

                        case dr2InsertPressed:
                            msg = DNDeviceMessageID.InsOvwr_Off;
                            break;

                        case dr2FastForwardPressed:
                            msg = DNDeviceMessageID.FF_Off;
                            break;

                        case dr2FastRewindPressed:
                            msg = DNDeviceMessageID.Rew_Off;
                            break;

                        default:
                            msg = DNDeviceMessageID.Listen_On;
                            SendMessageToCaller(msg);
                            msg = DNDeviceMessageID.Listen_Off;
                            break;
                    }
                    break;
            }

            // Stores the normalized code, not the raw one, because ReceiveData is changed in
            // place. The next report's comparisons therefore see the same codes as the constants.
            OldState = ReceiveData.Bytes[0];
            SendMessageToCaller(msg);
        }
    }
}
