
/*
 * Translates raw HID button reports from the hand control into DNDeviceMessageID press and release
 * events, and turns LED requests into one-byte output reports. HandleData first folds three
 * alternate button codes onto their main ones, then works out releases by comparing the new code
 * with OldState, the last nonzero code it stored. SetLEDState maps record and insert statuses to
 * LED numbers 1 and 2, SetLEDStateEx turns that number and a mode into a device code, and SetLED
 * writes the code into SendingData and sends it.
 */
namespace ValreRia.Core.Device
{
		/// <summary>
		/// Handcontrol for Philips SpM6264 devices.
		/// </summary>
		internal class SpM6264 : HidRecorderDeviceBase
		{
				#region device properties
				/// <summary>
				/// Button codes as read from byte 0 of a received report; spmListen and spmStop
				/// also arrive when a held button is let go, and HandleData reads them against
				/// OldState to decide which release to report.
				/// </summary>
				const int spmEOL = 0x09;
				const int spmRecord = 0x21;
				const int spmInsOvwr = 0x05;
				const int spmRew = 0x80;
				const int spmFF = 0x02;
				const int spmListen = 0x10;
				const int spmStop = 0x01;
				#endregion 

				#region LED mode description
				/// <summary>
				/// Whole-byte LED codes sent by SetLED; both OFF values are 0x7f, so either one
				/// produces the same report.
				/// </summary>
				const byte LED1_OFF = 0x7f;
				const byte LED1_ON = 0x73;
				const byte LED1_BLINKING = 0x77;

				const byte LED2_OFF = 0x7f;
				const byte LED2_ON = 0x4f;
				const byte LED2_BLINKING = 0x5f;
				#endregion

				/// <summary>
				/// name of the device thread
				/// </summary>
				protected override string DeviceThreadName
				{
						get { return "SpM6264-DeviceThread"; }
				}

				/// <summary>
				/// Handcontrol constructor for Philips SpM6264 devices.
				/// </summary>
				public SpM6264() : base(EnumDevices.USB_DEVICE_SPEECHMIKE_6264, false)
				{
				}

				/// <summary>
				/// Set state of LED
				/// </summary>
				public override void SetLEDState(EnumLEDStatus LEDStatus, OperationMode mode = OperationMode.Neutral)
				{
						EnumLEDMode Status = EnumLEDMode.LEDOff;
						byte LedNr = 0x00;

						// Record statuses select LED 1 and insert statuses select LED 2; any other
						// status keeps LedNr 0 with LEDOff, which SetLEDStateEx answers by sending
						// LED1_OFF.
						switch (LEDStatus)
						{
								case EnumLEDStatus.LEDRecordON:
										Status = EnumLEDMode.LEDOn;
										LedNr = 0x01;
										break;
								case EnumLEDStatus.LEDRecordOFF:
										Status = EnumLEDMode.LEDOff;
										LedNr = 0x01;
										break;
								case EnumLEDStatus.LEDRecordBLINK:
										Status = EnumLEDMode.LEDblinkFast;
										LedNr = 0x01;
										break;
								case EnumLEDStatus.LEDInsertON:
										Status = EnumLEDMode.LEDOn;
										LedNr = 0x02;
										break;
								case EnumLEDStatus.LEDInsertOFF:
										Status = EnumLEDMode.LEDOff;
										LedNr = 0x02;
										break;
								case EnumLEDStatus.LEDInsertBLINK:
										Status = EnumLEDMode.LEDblinkFast;
										LedNr = 0x02;
										break;
						}
						SetLEDStateEx(LedNr, Status);
				}

				/// <summary>
				/// Set state of LED for different device types.
				/// </summary>
				/// <param name="LEDNr">indexbased LED number</param>
				/// <param name="Color">Color is not relevant for this type of handcontrol</param>
				/// <param name="Mode">LEDstatus (LEDmode)</param>
				public override void SetLEDStateEx(byte LEDNr, EnumLEDColor Color, EnumLEDMode Mode, OperationMode mode = OperationMode.Neutral)
				{
						// Color and the operation mode are ignored here; LED 0 and any number
						// above 2 send LED1_OFF, while a mode not listed under LED 1 or LED 2
						// sends nothing at all.
						switch(LEDNr) {
								case 0x00:
										SetLED(LED1_OFF);
										break;

								case 0x01:
										switch(Mode) {
												case EnumLEDMode.LEDOff:
														SetLED(LED1_OFF);
														break;

												case EnumLEDMode.LEDOn:
														SetLED(LED1_ON);
														break;

												case EnumLEDMode.LEDblinkSlow:
												case EnumLEDMode.LEDblinkFast:
														SetLED(LED1_BLINKING);
														break;
										}
										break;

								case 0x02:
										switch(Mode) {
												case EnumLEDMode.LEDOff:
														SetLED(LED2_OFF);
														break;

												case EnumLEDMode.LEDOn:
														SetLED(LED2_ON);
														break;

												case EnumLEDMode.LEDblinkSlow:
												case EnumLEDMode.LEDblinkFast:
														SetLED(LED2_BLINKING);
														break;
										}
										break;
								default:
										SetLED(LED1_OFF);
										break;
						}
				}

				/// <summary>
				/// Set all LED's off.
				/// </summary>
				public override void CleanupAllLED()
				{
						// LED1_OFF has the same value as LED2_OFF, so this one report carries the
						// only off code the class ever sends.
						SetLED(LED1_OFF);
				}

				/// <summary>
				/// Helpermethod to set LED.
				/// </summary>
				/// <param name="LED">LED code sent to the device</param>
				protected void SetLED(byte LED)
				{
						// Clears the first 64 bytes so nothing from an earlier command is left in
						// the buffer; SendingData.Bytes must hold at least 64 entries.
						for(var i = 0;i < 64;i++) {
								SendingData.Bytes[i] = 0x00;
						}
						SendingData.ReportID = 0x00;
						SendingData.Bytes[0] = LED;
						SendCommandToDevice();
				}

				/// <summary>
				/// Check, if given HIDDevice is the corresponding device
				/// </summary>
				protected override bool Matches(THidDevice hidDevice)
				{
						return MatchesP_SpM6264(hidDevice);
				}

				/// <summary>
				/// Reads the button code in ReceiveData.Bytes[0] and reports it to the caller,
				/// usually as an On event for a press and an Off event, worked out from OldState,
				/// for a release.
				/// </summary>
				protected override void HandleData()
				{
						var receiveMessageID = DNDeviceMessageID.None;

						// Folds alternate codes onto the main ones and writes the result back into
						// the receive buffer: 0x18 - 0x0f = 0x09 (spmEOL), 0x30 gives 0x21
						// (spmRecord) and 0x14 gives 0x05 (spmInsOvwr).
						if ((ReceiveData.Bytes[0] == 0x18) || (ReceiveData.Bytes[0] == 0x30) || (ReceiveData.Bytes[0] == 0x14))
						{
								ReceiveData.Bytes[0] -= 0x0f;
						}

						// sort and check received buttons
						switch(ReceiveData.Bytes[0])
						{
								case spmRew:
										receiveMessageID = DNDeviceMessageID.Rew_On;
										break;
								case spmFF:
										receiveMessageID = DNDeviceMessageID.FF_On;
										break;
								case spmEOL:
										receiveMessageID = DNDeviceMessageID.EOL_On;
										break;
								case spmRecord:
										receiveMessageID = DNDeviceMessageID.Record_On;
										break;
								case spmInsOvwr:
										receiveMessageID = DNDeviceMessageID.InsOvwr_On;
										break;
								// After a held EOL, Record or InsOvwr this reports that button's
								// release; after FF it sends FF_Off and Listen_On here, with
								// Listen_Off sent at the end; after spmStop it sends Listen_On
								// here and Listen_Off at the end.
								case spmListen:
										switch(OldState)
										{
												case spmEOL:
														receiveMessageID = DNDeviceMessageID.EOL_Off;
														break;
												case spmRecord:
														receiveMessageID = DNDeviceMessageID.Record_Off;
														break;
												case spmInsOvwr:
														receiveMessageID = DNDeviceMessageID.InsOvwr_Off;
														break;
												case spmFF:
														receiveMessageID = DNDeviceMessageID.FF_Off;
														SendMessageToCaller(receiveMessageID);
														receiveMessageID = DNDeviceMessageID.Listen_On;
														SendMessageToCaller(receiveMessageID);
														receiveMessageID = DNDeviceMessageID.Listen_Off;
														break;
												case spmStop:
														receiveMessageID = DNDeviceMessageID.Listen_On;
														SendMessageToCaller(receiveMessageID);
														receiveMessageID = DNDeviceMessageID.Listen_Off;
														break;
										}
										break;
								// Closes a held Rew, EOL, Record or InsOvwr; after spmListen it
								// sends Stop_On here and leaves Stop_Off for the final send.
								case spmStop:
										switch(OldState)
										{
												case spmRew:
														receiveMessageID = DNDeviceMessageID.Rew_Off;
														break;
												case spmEOL:
														receiveMessageID = DNDeviceMessageID.EOL_Off;
														break;
												case spmRecord:
														receiveMessageID = DNDeviceMessageID.Record_Off;
														break;
												case spmInsOvwr:
														receiveMessageID = DNDeviceMessageID.InsOvwr_Off;
														break;
												case spmListen:
														receiveMessageID = DNDeviceMessageID.Stop_On;
														SendMessageToCaller(receiveMessageID);
														receiveMessageID = DNDeviceMessageID.Stop_Off;
														break;
										}
										break;
						}

						// A zero byte sends nothing and keeps OldState; any other byte, even one
						// no case matched, becomes OldState and sends the current ID, which is
						// still None if nothing matched.
						if(ReceiveData.Bytes[0] != 0)
						{		// dont store releasing state as olstate
								OldState = ReceiveData.Bytes[0];
								SendMessageToCaller(receiveMessageID);
						}
				}
		}
}
