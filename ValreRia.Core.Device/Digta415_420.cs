/*
 * Drives a HID recorder device in two directions: LED requests from the host become one-byte
 * commands, and button-state bytes from the device become press and release messages. Every LED
 * call goes through SetLED, which stores the last command in miWhichAndHow and sends it. A
 * one-second timer started in InitDevice resends that stored command. HandleData adjusts each
 * incoming byte by SwitchSetting and compares it with OldState. A Play or Stop code closes
 * whichever button code came before it, so the previous OldState decides which Off message is
 * sent.
 */
using System;

using System.Threading;

namespace ValreRia.Core.Device
{
	/// <summary>
	/// Implementation of the recorder devices Digta 415 and Digta 420.
	/// </summary>
	internal class Digta415_420 : HidRecorderDeviceBase
	{
		/// <summary>
		/// Button codes as they arrive in the first byte of a report, after the SwitchSetting
		/// adjustment in HandleData.
		/// </summary>
		private const int GD420EOLPressed = 80;
		private const int GD420FastForwardPressed = 3;
		private const int GD420PlayPressed = 1;
		private const int GD420FastRewindPressed = 4;
		private const int GD420InsertPressed = 16;
		private const int GD420StopPressed = 2;
		private const int GD420RecordPressed = 96;
		/// <summary>
		/// LED command codes; SetLED sends each one as the given value plus one, then the value
		/// itself.
		/// </summary>
		private const int GD420_LED_OFF = 21; 
		private const int GD420_LED_RED = 25; 
		private const int GD420_LED_GREEN = 37; 
		private const int GD420_LED_ORANGE = 41; 
		private const int GD420_LED_RED_BLINK = 30; 
		private const int GD420_LED_GREEN_BLINK = 53; 
		private const int GD420_LED_ORANGE_BLINK = 62; 
		/// <summary>
		/// Set to 1 by Play and 2 by Stop, then subtracted from incoming codes above 10. For
		/// example, after Stop a raw 98 becomes 96, which is Record.
		/// </summary>
		private byte SwitchSetting = 0;
		/// <summary>
		/// Fires every 1000 ms on a thread-pool thread while enabled.
		/// </summary>
		private System.Timers.Timer RefreshTimer;
		/// <summary>
		/// The last value passed to SetLED, which the refresh timer sends again.
		/// </summary>
		private int miWhichAndHow;
		protected override string DeviceThreadName { get { return "Digta415_420-DeviceThread"; } }




		/// <summary>
		/// Constructor.
		/// </summary>
		public Digta415_420(EnumDevices givenDevice)
		: base(givenDevice, false)
		{}

		
		/// <summary>
		/// Sets the state of the STOP and RECORD LEDs.
		/// </summary>
		/// <param name="LEDStatus">Specifies the LED state</param>
		public override void SetLEDState(EnumLEDStatus LEDStatus, OperationMode mode = OperationMode.Neutral)
		{
			// Any status not listed in the switch leaves this at 0, and SetLED(0) is still sent.
			int whichAndHow = 0;

			switch(LEDStatus)
			{
				case EnumLEDStatus.LEDRecordON:		whichAndHow = GD420_LED_RED;			break;
				case EnumLEDStatus.LEDRecordOFF:	whichAndHow = GD420_LED_OFF;			break;
				case EnumLEDStatus.LEDRecordBLINK:	whichAndHow = GD420_LED_RED_BLINK;		break;

				case EnumLEDStatus.LEDInsertON:		whichAndHow = GD420_LED_ORANGE;			break;
				case EnumLEDStatus.LEDInsertOFF:	whichAndHow = GD420_LED_OFF;			break;
				case EnumLEDStatus.LEDInsertBLINK:	whichAndHow = GD420_LED_ORANGE_BLINK;	break;
			}

			SetLED(whichAndHow);
		}

		/// <summary>
		/// Sets the LED to a given color and mode.
		/// </summary>
		public override void SetLEDStateEx(byte LEDNr, EnumLEDColor Color, EnumLEDMode Mode, OperationMode mode = OperationMode.Neutral)
		{
			// Blink fast and blink slow map to the same code. LEDNr is not used.
			if (Color == EnumLEDColor.LEDRed && Mode == EnumLEDMode.LEDOff)
			{
				SetLED(GD420_LED_OFF);
			}
			else if (Color == EnumLEDColor.LEDRed && Mode == EnumLEDMode.LEDOn)
			{
				SetLED(GD420_LED_RED);
			}
			else if (Color == EnumLEDColor.LEDRed && (Mode == EnumLEDMode.LEDblinkFast || Mode == EnumLEDMode.LEDblinkSlow))
			{
				SetLED(GD420_LED_RED_BLINK);
			}
			else if (Color == EnumLEDColor.LEDOrange && Mode == EnumLEDMode.LEDOff)
			{
				SetLED(GD420_LED_OFF);
			}
			else if (Color == EnumLEDColor.LEDOrange && Mode == EnumLEDMode.LEDOn)
			{
				SetLED(GD420_LED_ORANGE);
			}
			else if (Color == EnumLEDColor.LEDOrange && (Mode == EnumLEDMode.LEDblinkFast || Mode == EnumLEDMode.LEDblinkSlow))
			{
				SetLED(GD420_LED_ORANGE_BLINK);
			}
			else if (Color == EnumLEDColor.LEDGreen && Mode == EnumLEDMode.LEDOff)
			{
				SetLED(GD420_LED_OFF);
			}
			else if (Color == EnumLEDColor.LEDGreen && Mode == EnumLEDMode.LEDOn)
			{
				SetLED(GD420_LED_GREEN);
			}
			else if (Color == EnumLEDColor.LEDGreen && (Mode == EnumLEDMode.LEDblinkFast || Mode == EnumLEDMode.LEDblinkSlow))
			{
				SetLED(GD420_LED_GREEN_BLINK);
			}
			else if (Color == EnumLEDColor.LEDAllColors && Mode == EnumLEDMode.LEDOff)
			{
				CleanupAllLED();
			}
			else if (Color == EnumLEDColor.LEDAllColors && Mode == EnumLEDMode.LEDOn)
			{
				// Each SetLED call overwrites miWhichAndHow, so the timer keeps repeating only the
				// last of these three codes.
				SetLED(GD420_LED_RED);
				SetLED(GD420_LED_ORANGE);
				SetLED(GD420_LED_GREEN);
			}
			else if (Color == EnumLEDColor.LEDAllColors && (Mode == EnumLEDMode.LEDblinkFast || Mode == EnumLEDMode.LEDblinkSlow))
			{
				SetLED(GD420_LED_RED_BLINK);
				SetLED(GD420_LED_ORANGE_BLINK);
				SetLED(GD420_LED_GREEN_BLINK);
			}
		}


		public override void CleanupAllLED()
		{
			SetLED(GD420_LED_OFF);
		}


		/// <summary>
		/// Sets a given LED to a specified state.
		/// </summary>
		/// <param name="WhichAndHow">Combination of LED identifier and state</param>
		protected void SetLED(int WhichAndHow)
		{
			//--- Keep command for refrehs in case of volume change 
			miWhichAndHow = WhichAndHow;

			//--- Bug in protocol that requires set LED command to be sent twice 
			for (int i=0; i<64; i++)
			{
				// Clears the whole 64-byte payload so that no bytes from an earlier command
				// remain.
				SendingData.Bytes[i] = 0;
			}
			SendingData.ReportID = 0;
			// For example, GD420_LED_RED (25) goes out as 26 and then as 25.
			SendingData.Bytes[0] = (byte)(WhichAndHow+1);
			SendCommandToDevice();	
			SendingData.Bytes[0] = (byte)(WhichAndHow);
			SendCommandToDevice();	
		}

		/// <summary>
		/// Sends the stored command again unchanged, even if nothing has changed since the last
		/// send.
		/// </summary>
		public void OnRefreshTimer(object sender, EventArgs e)
		{
			SetLED(miWhichAndHow);
		}


		protected override void InitDevice()
		{
			// The timer runs only after InitDevice; until then, LED commands are sent once.
			RefreshTimer = new System.Timers.Timer(1000d);
			RefreshTimer.Elapsed += this.OnRefreshTimer;
			RefreshTimer.Enabled = true;
		}

		protected override void DeInitDevice()
		{
			// Disposing the timer stops the periodic resends.
			RefreshTimer.Dispose();
		}

		protected override bool Matches(THidDevice hidDevice)
		{
			return MatchesG_Digta415_420(hidDevice);
		}

		protected override void HandleData()
		{
			DNDeviceMessageID messageID = DNDeviceMessageID.None;
			// Codes of 10 or less are left as they are. For example, raw 3 stays FastForward
			// whatever SwitchSetting holds.
			if (ReceiveData.Bytes[0] > 10)
				ReceiveData.Bytes[0] = (byte)(ReceiveData.Bytes[0] - SwitchSetting);



			//--- Switch on new button, but ignore repetive sending 
			if ((ReceiveData.Bytes[0] != OldState) && (ReceiveData.Bytes[0] !=19))
			{
				//--- First time button is pressed 
				switch (ReceiveData.Bytes[0])
				{
					// Press codes map straight to an On message, which is sent at the end.
					case GD420RecordPressed:		 
						messageID = DNDeviceMessageID.Record_On;			break;
					case GD420InsertPressed:		
						messageID = DNDeviceMessageID.InsOvwr_On;   		break;
					case GD420EOLPressed:		 
						messageID = DNDeviceMessageID.EOL_On;				break;
					case GD420FastForwardPressed:   
						messageID = DNDeviceMessageID.FF_On;				break;
					case GD420FastRewindPressed:	
						messageID = DNDeviceMessageID.Rew_On;				break;
					// The inner switch uses OldState before it is replaced, to turn the button
					// held before into its Off message.
					case GD420PlayPressed:
						SwitchSetting = 1;
						switch (OldState)
						{
							case GD420EOLPressed: messageID = DNDeviceMessageID.EOL_Off; 
								break;
							case GD420RecordPressed:  messageID = DNDeviceMessageID.Record_Off;
								break;
							case GD420InsertPressed:  messageID = DNDeviceMessageID.InsOvwr_Off;
								break;
							case GD420FastRewindPressed:  messageID = DNDeviceMessageID.Rew_Off;
								// Rew_Off and Listen_On go out here, and Listen_Off goes out at
								// the end, so this path sends three messages.
								SendMessageToCaller(messageID);
								messageID = DNDeviceMessageID.Listen_On;
								SendMessageToCaller(messageID);
								messageID = DNDeviceMessageID.Listen_Off;
								break;
							// When nothing is held, Listen_On is sent now and Listen_Off at the
							// end, as one Listen press.
							default:  
								messageID = DNDeviceMessageID.Listen_On;
								SendMessageToCaller(messageID);
								messageID = DNDeviceMessageID.Listen_Off;
								break;
						}
						break;
					// Mirrors the Play branch, but here FastForward is the held button that gets
					// an Off message before Stop_On and Stop_Off.
					case GD420StopPressed:
						SwitchSetting = 2;
						switch (OldState)
						{
							case GD420EOLPressed: messageID = DNDeviceMessageID.EOL_Off; 
								break;
							case GD420RecordPressed:  messageID = DNDeviceMessageID.Record_Off;
								break;
							case GD420InsertPressed:  messageID = DNDeviceMessageID.InsOvwr_Off;
								break;
							case GD420FastForwardPressed:  messageID = DNDeviceMessageID.FF_Off;
								SendMessageToCaller(messageID);
								messageID = DNDeviceMessageID.Stop_On;
								SendMessageToCaller(messageID);
								messageID = DNDeviceMessageID.Stop_Off;
								break;
							default:
								messageID = DNDeviceMessageID.Stop_On;
								SendMessageToCaller(messageID);
								messageID = DNDeviceMessageID.Stop_Off;
								break;
						}
						break;
				}

				
			

				// Unknown codes also update OldState, so a repeated unknown code is ignored.
				OldState = ReceiveData.Bytes[0];


				// A code that matches no case still reaches here with messageID None, and that is
				// sent.
				SendMessageToCaller(messageID);
			}
		}
	}
}
