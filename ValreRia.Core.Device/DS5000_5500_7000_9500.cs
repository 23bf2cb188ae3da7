/*
 * Turns input reports from this recorder family into caller messages. HandleData folds byte 1 and
 * combined bits of byte 0 into one button code and ignores codes equal to OldState. It sends On
 * for the held buttons (rewind, fast forward, EOL, insert); a following Play, Stop or Record sends
 * that button's Off, or its own On and Off pair. SlideSwitchRewind records whether the current
 * rewind came from byte 1, which adds an extra Listen_On and Listen_Off pair when Play follows.
 */
namespace ValreRia.Core.Device
{
    /// <summary>
    /// Recorders of the Olympus DS5000, 5500, 7000, 9500 family
    /// </summary>
    class DS5000_5500_7000_9500 : HidDeviceBase
    {
        protected override string DeviceThreadName
        {
            get
            {
                return "DS5000_5500_7000_9500-DeviceThread";
            }
        }

        #region "DS5000,5500,7000, 9500"

        private const int DS5000NothingNull = 0;
        private const int DS5000StopPressed = 1;
        private const int DS5000PlayPressed = 2;
        private const int DS5000FastForwardPressed = 8;
        private const int DS5000RecordPressed = 16;
        private const int DS5000InsertPressed = 32;
        private const int DS5000FastRewindPressed = 4;
        /// <summary>
        /// Several constants share values: FastRewindPressed1 equals FastForwardPressed (8) and
        /// EOLPressed1 equals FastRewindPressed (4), so a label's name does not tell which byte it
        /// is tested against.
        /// </summary>
        private const int DS5000FastRewindPressed1 = 8;
        private const int DS5000EOLPressed = 64;
        private const int DS5000EOLPressed1 = 4;
        bool SlideSwitchRewind;

        #endregion

        #region "Functions"

        public DS5000_5500_7000_9500(EnumDevices givenDevice) :
					base(givenDevice, false)
		{}

		protected override bool Matches(THidDevice hidDevice)
		{
			return MatchesO_DS5x00_9x00(hidDevice);
		}

		protected override void HandleData()
		{
			DNDeviceMessageID ID = DNDeviceMessageID.None;

			// A byte 1 of 4 turns byte 0 into EOL (64), and a byte 1 of 8 turns it into rewind
			// (4), whatever the case labels are called.
			switch (ReceiveData.Bytes[1])
			{
				case DS5000FastRewindPressed:
					ReceiveData.Bytes[0] = DS5000EOLPressed;
					break;

				case DS5000FastRewindPressed1:
					ReceiveData.Bytes[0] = DS5000FastRewindPressed;
					break;
			}

			// Masking reduces byte 0 to one bit, with insert first, then fast forward, then bit 4
			// (rewind). For example, 12 (8|4) becomes 8 and gives FF_On, while 64 has none of
			// these bits and passes through unchanged.
			if ((ReceiveData.Bytes[0] & DS5000InsertPressed) == DS5000InsertPressed)
			{
				ReceiveData.Bytes[0] = (byte)(ReceiveData.Bytes[0] & DS5000InsertPressed);
			}

			if ((ReceiveData.Bytes[0] & DS5000FastForwardPressed) == DS5000FastForwardPressed)
			{
				ReceiveData.Bytes[0] = (byte)(ReceiveData.Bytes[0] & DS5000FastForwardPressed);
			}

			if ((ReceiveData.Bytes[0] & DS5000EOLPressed1) == DS5000EOLPressed1)
			{
				ReceiveData.Bytes[0] = (byte)(ReceiveData.Bytes[0] & DS5000EOLPressed1);
			}

			if (ReceiveData.Bytes[0] == OldState)
				return;

			// A code of 0, or any value without a case below, leaves ID as None, which is still
			// stored and sent.
			switch (ReceiveData.Bytes[0])
			{
				case DS5000FastRewindPressed:
					ID = DNDeviceMessageID.Rew_On;
                    // Byte 1 is still unchanged at this point; the flag is rewritten only on the
                    // next rewind.
                    SlideSwitchRewind = ReceiveData.Bytes[1] == DS5000FastRewindPressed1;
                    break;

				case DS5000FastForwardPressed:
					ID = DNDeviceMessageID.FF_On;
					break;

				case DS5000EOLPressed:
					ID = DNDeviceMessageID.EOL_On;
					break;

				case DS5000InsertPressed:
					ID = DNDeviceMessageID.InsOvwr_On;
					break;

				case DS5000PlayPressed:
					switch (OldState)
					{
						case DS5000FastRewindPressed:
							ID = DNDeviceMessageID.Rew_Off;
                            if(SlideSwitchRewind)
                            {
                                // still send Play_On to forked system
							    SendMessageToCaller(ID);
							    ID = DNDeviceMessageID.Listen_On;
							    SendMessageToCaller(ID);
							    ID = DNDeviceMessageID.Listen_Off;
                            }
							break;

						case DS5000FastForwardPressed:
							ID = DNDeviceMessageID.FF_Off;
							break;

						case DS5000EOLPressed:
							ID = DNDeviceMessageID.EOL_Off;
							break;

						case DS5000InsertPressed:
							ID = DNDeviceMessageID.InsOvwr_Off;
							break;

						// After Record no case matches, so Play leaves ID as None.
						case DS5000NothingNull:
						case DS5000StopPressed:
							ID = DNDeviceMessageID.Listen_On;
							SendMessageToCaller(ID);
							ID = DNDeviceMessageID.Listen_Off;
							break;
					}
					break;

				case DS5000StopPressed:

					switch (OldState)
					{
						case DS5000FastRewindPressed:
							ID = DNDeviceMessageID.Rew_Off;
							break;

						case DS5000FastForwardPressed:
							ID = DNDeviceMessageID.FF_Off;
							break;

						case DS5000EOLPressed:
							ID = DNDeviceMessageID.EOL_Off;
							break;

						case DS5000InsertPressed:
							ID = DNDeviceMessageID.InsOvwr_Off;
							break;

						case DS5000NothingNull:
						case DS5000PlayPressed:
						case DS5000RecordPressed:
							ID = DNDeviceMessageID.Stop_On;
							SendMessageToCaller(ID);
							ID = DNDeviceMessageID.Stop_Off;
							break;
					}
					break;

				case DS5000RecordPressed:
					switch (OldState)
					{
						case DS5000FastRewindPressed:
							ID = DNDeviceMessageID.Rew_Off;
							break;

						case DS5000FastForwardPressed:
							ID = DNDeviceMessageID.FF_Off;
							break;

						case DS5000EOLPressed:
							ID = DNDeviceMessageID.EOL_Off;
							break;

						case DS5000InsertPressed:
							ID = DNDeviceMessageID.InsOvwr_Off;
							break;

						case DS5000NothingNull:
						case DS5000StopPressed:
							ID = DNDeviceMessageID.Record_On;
							SendMessageToCaller(ID);
							ID = DNDeviceMessageID.Record_Off;
							break;
					}
					break;
			}

			OldState = ReceiveData.Bytes[0];
			SendMessageToCaller(ID);
		}
        #endregion
    }
}
