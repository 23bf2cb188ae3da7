/*
 * Turns input reports from this recorder family into caller messages. HandleData first moves two
 * buttons reported in byte 1 into byte 0. A pressed code then sends its On message, and release
 * (code 0) sends the Off message for the code saved in OldState.
 */
namespace ValreRia.Core.Device
{
    /// <summary>
    /// Olympus DS2400, 3400, 3500 recorders
    /// </summary>
    class DS2400_3400_3500 : HidDeviceBase 
    {
        protected override string DeviceThreadName
        {
            get
            {
                return "DS2400_3400_3500-DeviceThread";
            }
        }

        #region "DS2400"

        // DS2400, 3400 and 3500 key state definitions
        private const int DS3400KeyReleased = 0;
        private const int DS3400StopPressed = 1;
        private const int DS3400PlayPressed = 2;
        private const int DS3400FastRewindPressed = 4;
        private const int DS3400FastForwardPressed = 8;
        private const int DS3400RecordPressed = 16;
        private const int DS3400InsertPressed = 32;
        private const int DS3400EOLPressed = 64;

        #endregion

        #region "Functions"
        public DS2400_3400_3500(EnumDevices givenDevice) : 
					base(givenDevice, false)
		{}

		protected override bool Matches(THidDevice hidDevice)
		{
			return MatchesO_DS2400_3400_3500(hidDevice);
		}

		/// <summary>
		/// If no case matches a code, or a release follows an OldState with no case, ID stays None
		/// and is still sent. In every case OldState takes the new code.
		/// </summary>
		protected override void HandleData()
		{
			DNDeviceMessageID ID = DNDeviceMessageID.None;

			if (ReceiveData.Bytes[1] == DS3400FastRewindPressed)
                ReceiveData.Bytes[0] = DS3400EOLPressed;							// EOL button on DS2400
			// This remap applies only when UsedDevice is the DS3500; for the other models a byte 1
			// of 8 leaves byte 0 as it is.
			if ((UsedDevice == EnumDevices.USB_DEVICE_OLYMPUS_DS3500) && (ReceiveData.Bytes[1] == DS3400FastForwardPressed))
				ReceiveData.Bytes[0] = DS3400FastRewindPressed;				// custom button on DS3400/3500 button

			switch (ReceiveData.Bytes[0])
			{
				case DS3400FastRewindPressed:
					ID = DNDeviceMessageID.Rew_On;
					break;

				case DS3400FastForwardPressed:
					ID = DNDeviceMessageID.FF_On;
					break;

				case DS3400EOLPressed:
					ID = DNDeviceMessageID.EOL_On;
					break;

				case DS3400PlayPressed:
					ID = DNDeviceMessageID.Listen_On;
					break;

				case DS3400StopPressed:
					ID = DNDeviceMessageID.Stop_On;
					break;

				case DS3400RecordPressed:
					ID = DNDeviceMessageID.Record_On;
					break;

				case DS3400InsertPressed:
					ID = DNDeviceMessageID.InsOvwr_On;
					break;

				case DS3400KeyReleased:
					switch (OldState)
					{
						case DS3400FastRewindPressed:
							ID = DNDeviceMessageID.Rew_Off;
							break;

						case DS3400FastForwardPressed:
							ID = DNDeviceMessageID.FF_Off;
							break;

						case DS3400EOLPressed:
							ID = DNDeviceMessageID.EOL_Off;
							break;

						case DS3400PlayPressed:
							ID = DNDeviceMessageID.Listen_Off;
							break;

						case DS3400StopPressed:
							ID = DNDeviceMessageID.Stop_Off;
							break;

						case DS3400RecordPressed:
							ID = DNDeviceMessageID.Record_Off;
							break;

						case DS3400InsertPressed:
							ID = DNDeviceMessageID.InsOvwr_Off;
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
