/*
 * Drives a HID dictation microphone. It turns logical LED states into per-LED, per-colour commands
 * sent to the device, and turns incoming reports into button press and release messages plus an
 * LFH number. SetLEDState first runs CleanupAllLED and then calls SetLEDStateEx for each LED and
 * colour. SetLEDStateEx builds each command into the shared SendingData buffer through
 * Misc.GetLEDSendDataSpM2 and sends it at once. HandleData reads ReceiveData, compares the button
 * byte with OldState, and reports releases before presses.
 */
using System;

namespace ValreRia.Core.Device
{
	internal class SpM3520 : HidRecorderDeviceBase, ILFHNumberedDevice
	{
		/// <summary>
		/// Passed by ref to every GetLEDSendDataSpM2 call, so whatever that helper stores here
		/// carries over from one LED command to the next.
		/// </summary>
		private uint OLDLEDSendWORD;

		protected override string DeviceThreadName => "SpM3520-DeviceThread";

		public SpM3520()
			: base(EnumDevices.USB_DEVICE_SPEECHMIKE_3520, false)
		{
		}

		/// <summary>
		/// Clearing all LEDs first means only the LEDs of the chosen status end up set. Record
		/// states drive LEDs 0 and 1 in red, and Insert states drive LEDs 1 and 2 in both red and
		/// green. A status with no case leaves everything cleared, and every call passes Neutral
		/// whatever mode is given.
		/// </summary>
		public override void SetLEDState(EnumLEDStatus LEDStatus, OperationMode mode = OperationMode.Neutral)
		{
			EnumLEDMode Mode = EnumLEDMode.LEDOff;
			EnumLEDColor Color = EnumLEDColor.LEDRed;
			byte b = 0;
			CleanupAllLED();
			switch (LEDStatus)
			{
			case EnumLEDStatus.LEDRecordON:
				b = 0;
				Color = EnumLEDColor.LEDRed;
				Mode = EnumLEDMode.LEDOn;
				SetLEDStateEx(b, Color, Mode, OperationMode.Neutral);
				b = 1;
				SetLEDStateEx(b, Color, Mode, OperationMode.Neutral);
				break;
			case EnumLEDStatus.LEDRecordOFF:
				b = 0;
				Color = EnumLEDColor.LEDRed;
				Mode = EnumLEDMode.LEDOff;
				SetLEDStateEx(b, Color, Mode, OperationMode.Neutral);
				b = 1;
				SetLEDStateEx(b, Color, Mode, OperationMode.Neutral);
				break;
			case EnumLEDStatus.LEDRecordBLINK:
				b = 0;
				Color = EnumLEDColor.LEDRed;
				Mode = EnumLEDMode.LEDblinkFast;
				SetLEDStateEx(b, Color, Mode, OperationMode.Neutral);
				b = 1;
				SetLEDStateEx(b, Color, Mode, OperationMode.Neutral);
				break;
			case EnumLEDStatus.LEDInsertON:
				Mode = EnumLEDMode.LEDOn;
				b = 1;
				Color = EnumLEDColor.LEDRed;
				SetLEDStateEx(b, Color, Mode, OperationMode.Neutral);
				b = 2;
				SetLEDStateEx(b, Color, Mode, OperationMode.Neutral);
				b = 1;
				Color = EnumLEDColor.LEDGreen;
				SetLEDStateEx(b, Color, Mode, OperationMode.Neutral);
				b = 2;
				SetLEDStateEx(b, Color, Mode, OperationMode.Neutral);
				break;
			case EnumLEDStatus.LEDInsertOFF:
				Mode = EnumLEDMode.LEDOff;
				b = 1;
				Color = EnumLEDColor.LEDRed;
				SetLEDStateEx(b, Color, Mode, OperationMode.Neutral);
				b = 2;
				SetLEDStateEx(b, Color, Mode, OperationMode.Neutral);
				b = 1;
				Color = EnumLEDColor.LEDGreen;
				SetLEDStateEx(b, Color, Mode, OperationMode.Neutral);
				b = 2;
				SetLEDStateEx(b, Color, Mode, OperationMode.Neutral);
				break;
			case EnumLEDStatus.LEDInsertBLINK:
				Mode = EnumLEDMode.LEDblinkFast;
				b = 1;
				Color = EnumLEDColor.LEDRed;
				SetLEDStateEx(b, Color, Mode, OperationMode.Neutral);
				b = 2;
				SetLEDStateEx(b, Color, Mode, OperationMode.Neutral);
				b = 1;
				Color = EnumLEDColor.LEDGreen;
				SetLEDStateEx(b, Color, Mode, OperationMode.Neutral);
				b = 2;
				SetLEDStateEx(b, Color, Mode, OperationMode.Neutral);
				break;
			}
		}

		public override void SetLEDStateEx(byte LEDNr, EnumLEDColor Color, EnumLEDMode Mode, OperationMode mode = OperationMode.Neutral)
		{
			// Orange and AllColors are split into one command per base colour, each sent before
			// the next is built, because every GetLEDSendDataSpM2 call writes into the same
			// SendingData buffer.
			if (Color == EnumLEDColor.LEDOrange)
			{
				Misc.GetLEDSendDataSpM2(LEDNr, EnumLEDColor.LEDRed, Mode, ref OLDLEDSendWORD, ref SendingData);
				SendCommandToDevice();
				Misc.GetLEDSendDataSpM2(LEDNr, EnumLEDColor.LEDGreen, Mode, ref OLDLEDSendWORD, ref SendingData);
			}
			else if (Color == EnumLEDColor.LEDAllColors)
			{
				Misc.GetLEDSendDataSpM2(LEDNr, EnumLEDColor.LEDRed, Mode, ref OLDLEDSendWORD, ref SendingData);
				SendCommandToDevice();
				Misc.GetLEDSendDataSpM2(LEDNr, EnumLEDColor.LEDGreen, Mode, ref OLDLEDSendWORD, ref SendingData);
				SendCommandToDevice();
				Misc.GetLEDSendDataSpM2(LEDNr, EnumLEDColor.LEDBlue, Mode, ref OLDLEDSendWORD, ref SendingData);
			}
			else
			{
				Misc.GetLEDSendDataSpM2(LEDNr, Color, Mode, ref OLDLEDSendWORD, ref SendingData);
			}
			// Sends the last command built, which is the only one in the plain single-colour
			// branch.
			SendCommandToDevice();
		}

		public override void CleanupAllLED()
		{
			// Six commands in all: mode value 0 for colour values 0 and 1 on each of LEDs 0, 1 and
			// 2.
			SetLEDStateEx(0, (EnumLEDColor)0, (EnumLEDMode)0);
			SetLEDStateEx(0, (EnumLEDColor)1, (EnumLEDMode)0);
			SetLEDStateEx(1, (EnumLEDColor)0, (EnumLEDMode)0);
			SetLEDStateEx(1, (EnumLEDColor)1, (EnumLEDMode)0);
			SetLEDStateEx(2, (EnumLEDColor)0, (EnumLEDMode)0);
			SetLEDStateEx(2, (EnumLEDColor)1, (EnumLEDMode)0);
		}

		protected override bool Matches(THidDevice hidDevice)
		{
			return HidDeviceBase.MatchesP_SpM32x0_38x0(hidDevice);
		}

		protected override void HandleData()
		{
			try
			{
				int num = 0;
				// The LFH number is read big-endian from two bytes, with a fallback pair if the
				// first gives zero. For example, bytes 7 and 8 holding 0x01 and 0x2C give 300.
				// When both pairs are zero, LFHNumber keeps its old value, and index errors on a
				// short report are swallowed by the empty catch.
				if (ReceiveData.Bytes[0] == 135)
				{
					num = ReceiveData.Bytes[7] * 256 + ReceiveData.Bytes[8];
					if (num == 0)
					{
						num = ReceiveData.Bytes[1] * 256 + ReceiveData.Bytes[2];
					}
				}
				else if (ReceiveData.Bytes[0] == 139)
				{
					num = ReceiveData.Bytes[4] * 256 + ReceiveData.Bytes[5];
					if (num == 0)
					{
						num = ReceiveData.Bytes[6] * 256 + ReceiveData.Bytes[7];
					}
				}
				if (num != 0)
				{
					LFHNumber = num;
				}
			}
			catch
			{
			}
			// Only reports whose first byte is 128 carry the button state, which sits in byte 8.
			if (ReceiveData.Bytes[0] != 128)
			{
				return;
			}
			InputCode inputCode = (InputCode)ReceiveData.Bytes[8];
			InputCode inputCode2 = (InputCode)(byte)OldState;
			// An unchanged button byte produces no messages and leaves OldState as is.
			if (inputCode2 == inputCode)
			{
				return;
			}
			if (inputCode2.HasFlag(InputCode.Rec) && !inputCode.HasFlag(InputCode.Rec))
			{
				SendMessageToCaller(DNDeviceMessageID.Record_Off);
			}
			if (inputCode2.HasFlag(InputCode.EolPrio) && !inputCode.HasFlag(InputCode.EolPrio))
			{
				SendMessageToCaller(DNDeviceMessageID.EOL_Off);
			}
			if (inputCode2.HasFlag(InputCode.InsOvr) && !inputCode.HasFlag(InputCode.InsOvr))
			{
				SendMessageToCaller(DNDeviceMessageID.InsOvwr_Off);
			}
			if (inputCode2.HasFlag(InputCode.I) && !inputCode.HasFlag(InputCode.I))
			{
				SendMessageToCaller(DNDeviceMessageID.Instruction_Off);
			}
			if (inputCode2.HasFlag(InputCode.FF) && !inputCode.HasFlag(InputCode.FF))
			{
				SendMessageToCaller(DNDeviceMessageID.FF_Off);
			}
			if (inputCode2.HasFlag(InputCode.Rew) && !inputCode.HasFlag(InputCode.Rew))
			{
				SendMessageToCaller(DNDeviceMessageID.Rew_Off);
			}
			// Stop and Play are reported as an immediate On/Off pair. This is skipped when the
			// previous state was all zero and any of the other six buttons is now down. For
			// example, old 0 and new Rec|Stop (3) yields only Record_On.
			if ((byte)inputCode2 != 0 || (inputCode & (InputCode.Rec | InputCode.FF | InputCode.Rew | InputCode.EolPrio | InputCode.InsOvr | InputCode.I)) == 0)
			{
				if (inputCode.HasFlag(InputCode.Stop) && !inputCode2.HasFlag(InputCode.Stop))
				{
					SendMessageToCaller(DNDeviceMessageID.Stop_On);
					SendMessageToCaller(DNDeviceMessageID.Stop_Off);
				}
				if (inputCode.HasFlag(InputCode.Play) && !inputCode2.HasFlag(InputCode.Play))
				{
					SendMessageToCaller(DNDeviceMessageID.Listen_On);
					SendMessageToCaller(DNDeviceMessageID.Listen_Off);
				}
			}
			if (inputCode.HasFlag(InputCode.Rec) && !inputCode2.HasFlag(InputCode.Rec))
			{
				SendMessageToCaller(DNDeviceMessageID.Record_On);
			}
			if (inputCode.HasFlag(InputCode.EolPrio) && !inputCode2.HasFlag(InputCode.EolPrio))
			{
				SendMessageToCaller(DNDeviceMessageID.EOL_On);
			}
			if (inputCode.HasFlag(InputCode.InsOvr) && !inputCode2.HasFlag(InputCode.InsOvr))
			{
				SendMessageToCaller(DNDeviceMessageID.InsOvwr_On);
			}
			if (inputCode.HasFlag(InputCode.I) && !inputCode2.HasFlag(InputCode.I))
			{
				SendMessageToCaller(DNDeviceMessageID.Instruction_On);
			}
			if (inputCode.HasFlag(InputCode.FF) && !inputCode2.HasFlag(InputCode.FF))
			{
				SendMessageToCaller(DNDeviceMessageID.FF_On);
			}
			if (inputCode.HasFlag(InputCode.Rew) && !inputCode2.HasFlag(InputCode.Rew))
			{
				SendMessageToCaller(DNDeviceMessageID.Rew_On);
			}
			// Stored so that the next report is compared against this one.
			OldState = (byte)inputCode;
		}

		/// <summary>
		/// Bit flags read from report byte 8. SlideSwitchStates equals Stop|Play (2|4) as a
		/// combined mask.
		/// </summary>
		[Flags]
		private enum InputCode : byte
		{
			None = 0,
			Rec = 1,
			Stop = 2,
			Play = 4,
			SlideSwitchStates = 6,
			FF = 8,
			Rew = 16,
			EolPrio = 32,
			InsOvr = 64,
			I = 128
		}
	}
}
